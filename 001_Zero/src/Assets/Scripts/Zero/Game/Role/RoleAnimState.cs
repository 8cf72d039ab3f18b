namespace Assets.Scripts.Zero.Game.Role
{
    /// <summary>
    /// none is -1 so it cannot match a real state, which start at 1.
    /// </summary>
    public enum RoleAnimState
    {
        none = -1,
        idle = 1,    //待机
        atk = 2,    //攻击
        hurt = 3,   //受伤
        die = 4,    //死亡
        win = 5,    //胜利
    }
}
