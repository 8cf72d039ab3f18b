-- Manual control callbacks from ManualCtrl (joystick loaded, touches, ray casts).
Manual = {}

function Manual.Done()
    print("Manual.Done")
end

function Manual.TouchStart(gesture)
    print("Manual.TouchStart", gesture)
end

function Manual.Touch(gesture)
    print("Manual.Touch", gesture)
end

function Manual.TouchEnd(gesture)
    print("Manual.TouchEnd", gesture)
end

-- screenPoint is a table {x=, y=}; hits a sequence of RaycastHit objects.
function Manual.RayList(screenPoint, hits)
    print("Manual.RayList", screenPoint.x, screenPoint.y, #hits)
end

function Manual.RayGround(hit)
    print("Manual.RayGround", hit)
end

return Manual
