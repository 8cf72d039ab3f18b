/// <summary>
/// Flags whether an object is a Unity object, a .NET object, both or neither.
/// </summary>
public enum ObjAmbig
{
    None,
    U3dObj,
    NetObj,
    All
}
