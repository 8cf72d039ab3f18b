-- Log sink for Debugger when LuaStatic.printStandardOut is false.
InteractionMgr = {}

function InteractionMgr.Logger(str)
    print("InteractionMgr.Logger", str)
end

return InteractionMgr
