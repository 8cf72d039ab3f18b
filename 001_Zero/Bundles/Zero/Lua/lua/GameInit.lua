-- Entry script, run by LuaScriptMgr.Start (require "GameInit"); the C# side calls the functions below.
require "InteractionMgr"
require "NativeInterface"
require "Manual"

GameInit = { updates = 0, lateUpdates = 0, fixedUpdates = 0 }

function GameInit.OnAppInited()
    print("GameInit.OnAppInited")
end

function GameInit.GameExit()
    print("GameInit.GameExit")
end

function GameInit.LoginSDKCallBack(str)
    print("GameInit.LoginSDKCallBack", str)
end

-- Per-frame functions (LuaScriptMgr.Update/LateUpdate/FixedUpdate): they count frames and log the first one only.
function GameInit.Update(deltaTime)
    GameInit.updates = GameInit.updates + 1
    if GameInit.updates == 1 then print("GameInit.Update", deltaTime) end
end

function GameInit.LateUpdate()
    GameInit.lateUpdates = GameInit.lateUpdates + 1
    if GameInit.lateUpdates == 1 then print("GameInit.LateUpdate") end
end

function GameInit.FixedUpdate(fixedDeltaTime)
    GameInit.fixedUpdates = GameInit.fixedUpdates + 1
    if GameInit.fixedUpdates == 1 then print("GameInit.FixedUpdate", fixedDeltaTime) end
end

return GameInit
