/*
 * Turns player input into one InputType value per query. GetCurrentInput picks keyboard keys or a
 * mouse press-drag-release reading depending on platform and keyboardFlag; OnTap and OnSwipe store
 * gesture results in curInput, which LateUpdate clears each frame. GetCurrentDir is a separate
 * drag reading that sorts the drag into a 3x3 table. The mouse readings keep press positions and
 * armed flags in static fields, so they must be polled on the press frame to arm.
 */
using UnityEngine;

public class InputCtrl : MonoBehaviour {
	
	public enum InputType {
		none			= 0x00,

		swipeLeft		= 0x03,
		swipeRight		= 0x07,

		swipeUp			= 0x05,
		swipeDown		= 0x01,

		tapLeft			= 0x04,
		tapRight		= 0x06,

		butomLeft		= 0x02,
		butomRight		= 0x08,

		debugLogCamera = 0x40
	}

	public bool keyboardFlag = true;
	
	static InputCtrl	instance 	= null;
	static InputType	curInput	= InputType.none;
	
	
	public static InputCtrl Instance {
		get{
			return instance;
		}
	}
	
	void Awake(){
		instance = this;
	}

	
	public static InputType GetCurrentInput(){

		// In the main-logic mode or the Windows player, keyboardFlag chooses keys or mouse drags,
		// and Instance must already be set by Awake; any other platform always reads mouse drags.
		if(AppMgr.MAIN_LOGIC_FLAG || Application.platform == RuntimePlatform.WindowsPlayer)
		{
			if(Instance.keyboardFlag) 
				return _GetCurrentInputFromKeyboard ();
			else 
				return _GetCurrentInputFromTouchDemo();
		}

		return _GetCurrentInputFromTouchDemo ();
		
	}



	static  InputType _GetCurrentInputFromKeyboard()
	{

		InputType input = InputType.none;

		// Reports only on a key-down frame, then checks held keys in the order A, D, W, S, Q, E,
		// F, so pressing D while A is held still yields swipeLeft.
		if(Input.anyKeyDown) {//true at instant when key is down,but only one single frame
			
			if(Input.GetKey(KeyCode.A))
				input = InputType.swipeLeft;
			
			else if(Input.GetKey(KeyCode.D))
				input = InputType.swipeRight;
			
			else if(Input.GetKey(KeyCode.W))
				input =  InputType.swipeUp;
			
			else if(Input.GetKey(KeyCode.S))
				input = InputType.swipeDown;
			
			else if(Input.GetKey(KeyCode.Q))
				input = InputType.tapLeft;
			
			else if(Input.GetKey(KeyCode.E))
				input =  InputType.tapRight;
			
			else if(Input.GetKey(KeyCode.F)) {
				
				input = InputType.debugLogCamera;

			}

			else 
				input = InputType.none;

			
		}
		return input;
	}
	
	
	void LateUpdate(){	
		// Clearing after all Update calls keeps a gesture result readable for at most the rest of
		// its frame.
		curInput = InputType.none;
	}

	static InputType _GetCurrentInputFromTouch()
	{
		return curInput;
	}



	void OnTap(TapGesture gs) {

			// Taps between 30% and 60% of screen width leave curInput unchanged.
			if (gs.Position.x < Screen.width * 0.3f) 
						curInput = InputType.tapLeft;
						else if (gs.Position.x > Screen.width * 0.6f) 
						curInput = InputType.tapRight;
	}
	


	void OnSwipe(SwipeGesture gs) {
			switch (gs.Direction) {
						case FingerGestures.SwipeDirection.Left:
					curInput = InputType.swipeLeft;
					break;
				case FingerGestures.SwipeDirection.Right:
					curInput = InputType.swipeRight;
					break;
				case FingerGestures.SwipeDirection.Up:
					curInput = InputType.swipeUp;
					break;
				case FingerGestures.SwipeDirection.Down:
					curInput = InputType.swipeDown;
					break;
				default:
					curInput = InputType.none;
					break;
			}
	}
	
	
	
	
	public static float RadToDegree(float rad)
	{
		// π radians gives 180 degrees.
		return rad * 180.0f / Mathf.PI;
	}


	static Vector2 downPos;
	static Vector2 curPos;
	static bool canRespond = false;
	static InputType _GetCurrentInputFromTouchDemo()
	{
		InputType move_direction = InputType.none;
		
		// The next check is not an else-if, so on the press frame the held branch also runs, with
		// zero displacement.
		if (Input.GetMouseButtonDown (0)) {
			
			downPos = Input.mousePosition;
			canRespond = true;

		} if (Input.GetMouseButton (0)) {
			
			curPos = Input.mousePosition;
			// canRespond is cleared once a swipe is reported, so each press gives at most one
			// swipe.
			if(canRespond){
				
				float angle = MathUtilLite.GetAngle(downPos, curPos);

				// Horizontal movement beyond 20 pixels is checked before vertical, so a drag of
				// (25, 80) is classified by angle inside this right-moving branch.
				if(curPos.x - downPos.x > 20) {

					if (angle < 45.0f && angle > -45.0f) {
						move_direction = InputType.swipeRight; //Right
						canRespond = false;
					} else if (angle >= 45.0f) {
						move_direction = InputType.swipeUp; //Up
						canRespond = false;
					} else if (angle <= -45.0f) {
						move_direction = InputType.swipeDown; //Down
						canRespond = false;
					}
					
				} else if(curPos.x - downPos.x < -20) {
					
					if (angle < 45.0f && angle > -45.0f) {
						move_direction = InputType.swipeLeft; //Left
						canRespond = false;
					} else if (angle >= 45.0f) {
						move_direction = InputType.swipeDown; //Down
						canRespond = false;
					} else if (angle <= -45.0f) {
						move_direction = InputType.swipeUp; //Up
						canRespond = false;
					}
				} else if(curPos.y - downPos.y > 20) {
					
					if (curPos.x - downPos.x >= 0.0f) {
						
						if (angle >45.0f && angle <= 90.0f) {
							move_direction = InputType.swipeUp; //Up
							canRespond = false;
						} else if (angle <= 45.0f && angle >= -45.0f) {
							move_direction = InputType.swipeRight; //Right
							canRespond = false;
						} 
						
					} else if (curPos.x - downPos.x < 0.0f) {
						
						if (angle < -45.0f && angle >= -90.0f) {
							move_direction = InputType.swipeUp; //Up
							canRespond = false;
						} else if (angle >= -45.0f) {
							move_direction = InputType.swipeLeft; //Left
							canRespond = false;
						} 
					}
					
				} else if(curPos.y - downPos.y < -20) {
					
					if (curPos.x - downPos.x >= 0.0f) {
						
						if (angle >= -90.0f && angle < -45.0f) {
							move_direction = InputType.swipeDown; //Down
							canRespond = false;
						} else if (angle >= -45.0f) {
							move_direction = InputType.swipeRight; //Right
							canRespond = false;
						} 
						
					} else if (curPos.x - downPos.x < 0.0f) {
						
						if (angle >45.0f && angle <= 90.0f) {
							move_direction = InputType.swipeDown; //Down
							canRespond = false;
						} else if (angle <= 45.0f) {
							move_direction = InputType.swipeLeft; //Left
							canRespond = false;
						} 
					}
				} // curPos.x - downPos.x < 20 && curPos.x - downPos.x > -20
				// && curPos.y - downPos.y < 20 && curPos.y - downPos.y > -20
			}
		}
		
		if (Input.GetMouseButtonUp (0)) {
			if(canRespond) {
				// A release still armed means no swipe fired; a move under 20 pixels (compared as
				// 20 * 20 = 400) is a tap, split by press x into the left 30%, the middle and the
				// right 40%.
				if(MathUtilLite.DistancePow(downPos, curPos) < 20 * 20) {
					if ( downPos.x < Screen.width * 0.3f) {
						move_direction = InputType.tapLeft;
					} else if ( downPos.x > Screen.width * 0.6f) {
						move_direction = InputType.tapRight;
					} else {
						move_direction = InputType.none;
					}
				} else {
					move_direction = InputType.none;
				}
				canRespond = false;
			}
		}
		
		return move_direction;
		
	}
	
	
	/// <summary>
	/// Laid out as a 3x3 grid: index is the column (0 left, 1 middle, 2 right) plus a row offset (0
	/// down, 3 middle, 6 up).
	/// </summary>
	static public InputType[] tblDir = {InputType.butomLeft, InputType.swipeDown, InputType.butomRight, InputType.swipeLeft, InputType.none, InputType.swipeRight, InputType.tapLeft, InputType.swipeUp, InputType.tapRight};
	static Vector2 mousePressPos;
	static Vector2 mouseCurPos;
	static Vector2 comparePos;
	static bool canRespond_Dir = false;
	public static InputType GetCurrentDir()
	{
		InputType move_dir = InputType.none;
		
		if (Input.GetMouseButtonDown (0)) {
			
			mousePressPos = Input.mousePosition;
			canRespond_Dir = true;
			
		} if (Input.GetMouseButton (0) && canRespond_Dir) {
			
			mouseCurPos = Input.mousePosition;

			// Waits until the drag exceeds 10 pixels on either axis, then reports once per press.
			if(Mathf.Abs(mousePressPos.x - mouseCurPos.x) > 10 || Mathf.Abs(mousePressPos.y - mouseCurPos.y) > 10)
			{
					comparePos = new Vector2(mouseCurPos.x - mousePressPos.x, mouseCurPos.y - mousePressPos.y);
					
					int Lr, Ud;
				// An axis counts only when it exceeds half the other. A drag of (30, 5) gives
				// column 2 and row 3, index 5, swipeRight; (20, 20) gives column 2 and row 6,
				// index 8, tapRight. Index 4 needs both offsets zero, which the 10-pixel threshold
				// excludes.
				if (comparePos.x < -Mathf.Abs(comparePos.y * 0.5f))
					Lr = 0;
				else if (comparePos.x > Mathf.Abs(comparePos.y * 0.5f))
						Lr = 2;
				else
						Lr = 1;
				
					
				// Input.mousePosition y grows upward, so a positive y offset selects the up row.
				if (comparePos.y < -Mathf.Abs(comparePos.x * 0.5f))
						Ud =0;
				else if (comparePos.y  >  Mathf.Abs(comparePos.x * 0.5f))
						Ud = 6;
				else
						Ud = 3;
				move_dir = tblDir[Lr + Ud];

				canRespond_Dir = false;
			}
		}
		
		return move_dir;
		
		
	}
}
