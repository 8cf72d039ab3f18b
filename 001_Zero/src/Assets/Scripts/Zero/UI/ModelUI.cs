/*
 * Declares an empty internal class with no fields or methods.
 */
using Assets.Scripts.Zero.Base.LoadManager;
using Assets.Scripts.Zero.Core.Utils;
using Assets.Scripts.Zero.Game.Role;


namespace Assets.Scripts.Zero.UI
{
    class ModelUI
    {
    }
}
