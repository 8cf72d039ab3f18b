-- Job 11: ManualCtrl from Lua. The game's Manual callbacks are wrapped to keep what they were given.
TestManual = { got = {} }

for _, name in ipairs({ "Done", "TouchStart", "Touch", "TouchEnd", "RayList", "RayGround" }) do
    local shipped = Manual[name]
    Manual[name] = function(...)
        TestManual.got[name] = { ... }
        return shipped(...)
    end
end

function TestManual.Call(method, ...)
    local manual = Zero.Game.ManualCtrl.Instance
    manual[method](manual, ...)
end

-- Whether the callback was called since the last Take, and what it got (RayList: point x, y, then the hits).
function TestManual.Take(name)
    local got = TestManual.got[name]
    TestManual.got[name] = nil
    if got == nil then return false end
    if name == "RayList" then return true, got[1].x, got[1].y, table.unpack(got[2]) end
    return true, table.unpack(got)
end

return TestManual
