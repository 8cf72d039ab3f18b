/*
 * Names the rendering variants a role model can be created as.
 */
namespace Assets.Scripts.Zero.Game.Role
{
    public enum RenderType
    {
        BaseRender,
        RoleRender,
        WeaponRender,
        AllRender,
    }
}
