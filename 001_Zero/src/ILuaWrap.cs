/// <summary>
/// Contract for types that register themselves through a single parameterless Register call.
/// </summary>
public interface ILuaWrap
{
    void Register();
}
