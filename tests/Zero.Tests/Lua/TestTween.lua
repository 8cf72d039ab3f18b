-- Job 15: tweens built from Lua (DOTweenLua through luanet.import_type) or by the game, driven through TweenLua's wrap.
TestTween = { value = 0 }

-- Tweens TestTween.value to 10 over 1 s, with Lua functions as getter and setter.
function TestTween.Build()
    TestTween.value = 0
    return luanet.import_type("Zero.TelnoLio.Lua.DOTweenLua").ToGetSet(function() return TestTween.value end,
        function(v) TestTween.value = v end, 10, 1)
end

function TestTween.Value() return TestTween.value end

-- Gives the state after the call.

function TestTween.Call(tween, method, ...)
    if method == "New" then tween = Zero.TelnoLio.Lua.TweenLua.New(tween) else tween[method](tween, ...) end
    return tween:IsActive(), tween:IsPlaying(), tween:IsComplete(), tween
end

return TestTween
