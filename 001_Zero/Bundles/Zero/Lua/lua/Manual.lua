-- Manual control callbacks from ManualCtrl (joystick loaded, touches, ray casts).
Manual = {}

function Manual.Done()
    print("Manual.Done")
end

-- gesture: EasyTouch's Gesture (position and deltaPosition are tables {x=, y=}).
function Manual.TouchStart(gesture)
    print("Manual.TouchStart", gesture.position.x, gesture.position.y)
end

function Manual.Touch(gesture)
    print("Manual.Touch", gesture.position.x, gesture.position.y, gesture.deltaPosition.x, gesture.deltaPosition.y)
end

function Manual.TouchEnd(gesture)
    print("Manual.TouchEnd", gesture.position.x, gesture.position.y)
end

-- screenPoint is a table {x=, y=}; hits a sequence of RaycastHit objects.
local function describe(hit)
    return string.format("%s (%.2f, %.2f, %.2f)", hit.collider.name, hit.point.x, hit.point.y, hit.point.z)
end

function Manual.RayList(screenPoint, hits)
    local list = {}
    for i, hit in ipairs(hits) do list[i] = describe(hit) end
    print("Manual.RayList", screenPoint.x, screenPoint.y, table.concat(list, ", "))
end

function Manual.RayGround(hit)
    print("Manual.RayGround", describe(hit))
end

return Manual
