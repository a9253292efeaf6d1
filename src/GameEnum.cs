/// <summary>
/// Enumerations for block contents, enemy movement, level and background kinds, and DeepOutType's
/// up and down.
/// </summary>
public enum ItemTypeEnum
{
    Coin,
    Life,
    Star,
    Bullet,
    Brick,
    CoinShow
}

public enum EnemyType
{
    Walk,
    WalkRevert,
    ByPath
}

public enum LevelType
{
    Type1,
    Type2,
    Type3
}

public enum BgType
{
    Ground,
    Underground
}

public enum DeepOutType
{
    Up,
    Down
}
