/*
 * Turns touches and device tilt into two steering values, horizontalTilt and verticalTilt, every
 * frame. Touches on the left half of the screen drive a floating joystick centred where the touch
 * began, and touches on the right half set screenFireTouched. In TOUCH mode, steering comes from
 * the joystick offset, clamped to joystickSize and scaled to -1..1, and screenJoystickLimitedPoint
 * gives GameManager the knob position to draw. In TILT mode, steering comes from the
 * accelerometer.
 */
using UnityEngine;

public class InGameInputManager : MonoBehaviour 
{
    private float verticalAxis;
    private float horizontalAxis;

    public float horizontalTilt;
    public float verticalTilt;

    private float screenWidth;
    private float screenHeight;

    private float xDiff;
    private float yDiff;

    public Vector3 screenJoystickStartPoint = new Vector3(0, 0, 0);
    public Vector3 screenJoystickLimitedPoint = new Vector3(0, 0, 0);

    /// <summary>
    /// Joystick radius as a fraction of screen height; Awake replaces it with 0.3 inch when the DPI
    /// is known.
    /// </summary>
    private float joystickSize = 0.1f;

    /// <summary>
    /// Rate at which the axes ease back to zero after release.
    /// </summary>
    private float returnDamping = 7.0f;

    public bool screenJoystickTouched;
    public bool screenFireTouched;

    void Awake()
    {
        screenWidth = Screen.width;
        screenHeight = Screen.height;

        // Screen.dpi is 0 when unknown, and then the 0.1 default stays. Example: 320 dpi on a
        // screen 1280 pixels high gives 0.3*320/1280 = 0.075, a radius of 96 pixels.
        if (Screen.dpi > 0)
        {
            joystickSize = 0.3f * Screen.dpi / Screen.height;
        }
    }
	
	// Update is called once per frame
	void Update () 
    {
        // Both flags start false each frame. A touch on a side sets that side's flag, and a side
        // with no touch is released below.
        bool hitJoystick = false;
        bool hitFire = false;

        if (Input.touchCount > 0)
        {
            foreach (Touch t in Input.touches)
            {
                switch (t.phase)
                {

                    case TouchPhase.Began:
                        if (IsPositionInJoystickSide(t.position))
                        {
                            // While one left-side touch is held, a second one doesn't move the
                            // centre.
                            if (!screenJoystickTouched)
                            {
                                screenJoystickTouched = true;
                                hitJoystick = true;
                                screenJoystickStartPoint = t.position;
                                // A new centre starts undeflected.
                                verticalAxis = 0;
                                horizontalAxis = 0;
                            }
                        }
                        else
                        {
                            hitFire = true;
                            screenFireTouched = true;
                        }

                        break;

                    case TouchPhase.Moved:
                        if (IsPositionInJoystickSide(t.position))
                        {
                            xDiff = t.position.x - screenJoystickStartPoint.x;
                            yDiff = t.position.y - screenJoystickStartPoint.y;

                            // Both axes are divided by screen height, so a pixel of drag counts
                            // the same across as up.
                            verticalAxis = yDiff / screenHeight;
                            horizontalAxis = xDiff / screenHeight;

                            screenJoystickTouched = true;
                            hitJoystick = true;
                        }
                        else
                        {
                            hitFire = true;
                            screenFireTouched = true;
                        }

                        break;

                    case TouchPhase.Stationary:
                        if (IsPositionInJoystickSide(t.position))
                        {
                            screenJoystickTouched = true;
                            hitJoystick = true;
                        }
                        else
                        {
                            hitFire = true;
                            screenFireTouched = true;
                        }

                        break;

                    default:
                        break;
                }
            }
        }

        // With the stick released, the axes ease toward 0; at 60 fps, t is 7/60, so each frame
        // keeps about 88% of the value.
        if (!hitJoystick)
        {
            screenJoystickTouched = false;

            verticalAxis = Mathf.Lerp(verticalAxis, 0, Time.deltaTime * returnDamping);
            horizontalAxis = Mathf.Lerp(horizontalAxis, 0, Time.deltaTime * returnDamping);
        }

        if (!hitFire)
            screenFireTouched = false;

        const float TILT_LIMIT = 3.0f;
        // Scales the tilt, clamped to ±3, up to ±3.2.
        const float RECALIBRATE_WEIGHT = 3.2f / TILT_LIMIT;

        // Turns a clamped offset into -1..1. With joystickSize 0.075, a 48-pixel drag on a
        // 1280-pixel screen is 0.0375, which gives 0.5.
        float JOYSTICK_SENSITIVITY = 1 / joystickSize;

        // The knob point starts at the centre and moves only in TOUCH mode, by the clamped offset,
        // so each axis stays within the radius.
        screenJoystickLimitedPoint = screenJoystickStartPoint;
        screenJoystickLimitedPoint.z = -1;

        if (Globals.controlMode == Globals.ControlMode.TILT)
        {
            // Example: acceleration.x of 0.5 becomes 1.5, inside the limit, and then 1.6.
            horizontalTilt = Mathf.Clamp((Input.acceleration.x) * 3.0f, -TILT_LIMIT, TILT_LIMIT) * RECALIBRATE_WEIGHT;
        }
        else
        {
            var limitedHorAxis = Mathf.Clamp(horizontalAxis, -joystickSize, joystickSize);
            horizontalTilt = JOYSTICK_SENSITIVITY * limitedHorAxis;

            screenJoystickLimitedPoint.x = screenJoystickStartPoint.x + limitedHorAxis * screenHeight;
        }
        

        if (Globals.controlMode == Globals.ControlMode.TILT)
        {
            // The 0.47 offset makes an acceleration.y of -0.47 read as zero.
            verticalTilt = Mathf.Clamp((Input.acceleration.y + 0.47f) * 3.0f, -TILT_LIMIT, TILT_LIMIT) * RECALIBRATE_WEIGHT;
        }
        else 
        {
            var limitedVerAxis = Mathf.Clamp(verticalAxis, -joystickSize, joystickSize);
            verticalTilt = JOYSTICK_SENSITIVITY * limitedVerAxis;

            screenJoystickLimitedPoint.y = screenJoystickStartPoint.y + limitedVerAxis * screenHeight;
        }
	}

    // If pos is on the left 50% of the screen, true
    private bool IsPositionInJoystickSide(Vector2 pos)
    {
        return (pos.x <= screenWidth / 2);
    }
}
