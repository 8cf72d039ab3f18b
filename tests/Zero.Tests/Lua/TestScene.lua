-- Jobs 9, 10 and 12: effects, maps and UI model cameras through their wraps.
TestScene = { calls = {} }

-- op on the shared manager ("Effect", "Map" or "Tex") with an optional item.
function TestScene.Do(mgr, op, item)
    local m = ({ Effect = Zero.Game.Effect.EffectResLoadMgr, Map = Zero.Game.Map.MapResLoadMgr, Tex = Zero.UI.UTextureMgr })[mgr].Instance
    if item == nil then return m[op](m) end
    return m[op](m, item)
end

function TestScene.LoadEffect(uid, path, x, y, z)
    return Zero.Game.Effect.EffectResLoadMgr.Instance:Load(uid, path, { x = x, y = y, z = z })
end

-- Loads a map whose callback counts its calls under key.
function TestScene.LoadMap(path, key)
    TestScene.calls[key] = 0
    return Zero.Game.Map.MapResLoadMgr.Instance:Load(path, function() TestScene.calls[key] = TestScene.calls[key] + 1 end)
end

function TestScene.Calls(key) return TestScene.calls[key] end

-- UTextureCamera.SetMode through luanet.import_type (the class has no wrap).
function TestScene.SetMode(mode) luanet.import_type("Zero.UI.UTextureCamera").SetMode(mode) end

return TestScene
