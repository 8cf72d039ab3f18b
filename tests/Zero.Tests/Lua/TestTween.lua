-- Job 15: a tween the game built, driven through TweenLua's wrap; gives the state after the call.
TestTween = {}

function TestTween.Call(tween, method, ...)
    if method == "New" then tween = Zero.TelnoLio.Lua.TweenLua.New(tween) else tween[method](tween, ...) end
    return tween:IsActive(), tween:IsPlaying(), tween:IsComplete(), tween
end

return TestTween
