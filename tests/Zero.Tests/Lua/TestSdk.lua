-- Job 4: the SDK calls that Lua makes through CallJavaManager's wrap.
TestSdk = {}

function TestSdk.Run()
    local sdk = Game.Manager.CallJavaManager.Instance
    sdk:LoginSDK()
    sdk:SDKSwitchUser()
    sdk:SDKLog("1", "u1", "r1", "role", "10", "s1", "server")
    sdk:SDKShowAssistant()
    sdk:SDKCloseAssistant()
    sdk:SDKExit()
    return sdk:GetPhoneInfo(), sdk:GetPlatformId(), sdk:GetVersionCode()
end

return TestSdk
