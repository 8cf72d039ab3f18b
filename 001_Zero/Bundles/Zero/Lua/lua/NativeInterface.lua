-- Messages from the native side (NativeProxy.HandleNativeCall), a JSON string.
NativeInterface = {}

function NativeInterface.HandleNativeCall(jsonStr)
    print("NativeInterface.HandleNativeCall", jsonStr)
end

return NativeInterface
