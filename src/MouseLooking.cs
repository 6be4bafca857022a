/*
 * Turns touch drags on the right part of the screen into yaw and pitch, applied relative to the
 * transform's starting rotation. One touch is tracked by index. Each frame, that touch's offset
 * from a smoothed anchor adds to the angles, which are then clamped to the configured ranges. Stun
 * adds a pitch offset that decays toward zero.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
[System.Serializable]
public class MouseLooking : MonoBehaviour
{
	
	public float sensitivityX = 1F;
	public float sensitivityY = 1F;
	
	public float minimumX = -360F;
	public float maximumX = 360F;
	 
	public float minimumY = -60F;
	public float maximumY = 60F;
	 
	public float delayMouse  = 1;
	
	
	float rotationX = 0F;
	float rotationY = 0F;
	float rotationXtemp = 0F;
	float rotationYtemp = 0F;
	 
	Quaternion originalRotation;
	
	private float stunY;
	
	Vector2 controllerPositionTemp = new Vector2(0,0) ;
     Vector2 controllerPositionNext;
     
     public  Texture2D tex ; 
		
	Rect bounds ;
	public int width ; 
	
	public  Transform yRoot;
	public int index = -1;

		 
	public void Awake ()
	{
		width = Screen.width/2+Screen.width/6;
		 Screen.lockCursor = false;
		bounds = new Rect(0,0,Screen.width/6,Screen.height);
		
		
	}
	
	public void OnGUI ()  
	{
	}	
	
	
	public void Update()	
	{	
		
		// Pitch sensitivity always follows the yaw value, so the sensitivityY set in the inspector
		// has no effect.
		sensitivityY=sensitivityX;
		
		// Moves the stun offset a twentieth of the way to zero each frame, e.g. 10, 9.5, 9.025.
		stunY+=(0-stunY)/20f;
		
		if(Input.touchCount<=0)
		{
		index = -1;
		}
		
		
		for (int i = 0;i<Input.touchCount;i++)
		{
			// With Screen.width 1800, width is 900+300 = 1200 and the threshold is 600-200 = 400,
			// so only touches right of x=400 steer.
			if (Input.GetTouch (i).position.x >= width/2  - (width/6) )
			{
				if (Input.GetTouch(i).phase == TouchPhase.Began)
				{
					// Y is flipped to top-down coordinates, and the anchor starts at the touch, so
					// the first frame adds no rotation.
					controllerPositionNext = new Vector2 (Input.GetTouch (i).position.x, Screen.height - Input.GetTouch (i).position.y);
					controllerPositionTemp = controllerPositionNext;
					index = i;
				}
				else if (index == i)
				{
					controllerPositionNext = new Vector2 (Input.GetTouch (i).position.x, Screen.height - Input.GetTouch (i).position.y);
					// The offset, scaled by sensitivity and frame time, is added to last frame's
					// angles. The anchor then moves halfway to the finger, so a held finger keeps
					// turning by a shrinking amount.
					Vector2 screenLook = controllerPositionNext - controllerPositionTemp;

					rotationX = rotationXtemp + screenLook.x * (sensitivityX  )  * Time.deltaTime ;
					rotationY = rotationYtemp + - screenLook.y * (sensitivityY )  * Time.deltaTime ;
					
					controllerPositionTemp = Vector2.Lerp (controllerPositionTemp, controllerPositionNext, 0.5f);
					if (Input.GetTouch(i).phase == TouchPhase.Ended)
					{
						if (Input.touchCount == 2 && index == 0)
						{
							controllerPositionNext = new Vector2 (Input.GetTouch (1).position.x, Screen.height - Input.GetTouch (1).position.y);
							controllerPositionTemp = controllerPositionNext;
							index = 0;
							return;
						}
						else if (Input.touchCount == 1)
						{
							controllerPositionNext = new Vector2 (Input.GetTouch (0).position.x, Screen.height - Input.GetTouch (0).position.y);
							controllerPositionTemp = controllerPositionNext;
							index = -1;
							return;
						}
					}
					break;
				}
				
			}
		}
		
		
			
		if (Input.touchCount == 1 && index != 0)
		{ 
   			controllerPositionNext = new Vector2 (Input.GetTouch (0).position.x, Screen.height - Input.GetTouch (0).position.y);
			controllerPositionTemp = controllerPositionNext;
			index = 0;
		}
		
		// Yaw resets to 0 at a full turn before clamping.
		if (rotationX>=360)
		{
			rotationX = 0;
			rotationXtemp = 0;
		}
		if (rotationX<=-360)
		{
			rotationX = 0;
			rotationXtemp = 0;
		}
		
		rotationX = ClampAngle (rotationX, minimumX, maximumX);	
		rotationY = ClampAngle (rotationY, minimumY, maximumY);
		
		
		Quaternion xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
        Quaternion yQuaternion = Quaternion.AngleAxis (rotationY + stunY, Vector3.left);
       transform.localRotation = originalRotation * xQuaternion  * yQuaternion;
		
        // Zeroes any roll left by combining yaw and pitch.
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y,0);
		
		rotationXtemp = rotationX;
		rotationYtemp = rotationY;
		
		
			
	}
	
	public void Stun(float val)
	{
		stunY = val ;	
	}
	
	public void Start ()
	{
		// Make the rigid body not change rotation
   		if (rigidbody)
			rigidbody.freezeRotation = true;
		originalRotation = transform.localRotation;
	}
	
	
	/// <summary>
	/// Wraps by one turn at most before clamping, e.g. -400 becomes -40 and 720 becomes 360.
	/// </summary>
	public static float ClampAngle (float angle, float min, float max)
	{

		if (angle<-360)
			angle += 360;
		if (angle>360)
			angle -= 360F;
		return Mathf.Clamp (angle, min, max);
	}
}
