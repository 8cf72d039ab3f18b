-- Job 14: SoundFxManager through its wrap.
TestSound = {}

function TestSound.Call(method, ...)
    local sound = Game.Manager.SoundFxManager.instance
    return sound[method](sound, ...)
end

function TestSound.Set(field, value)
    Game.Manager.SoundFxManager.instance[field] = value
end

return TestSound
