/*
 * Plays the hero's legacy Animation clips as a small per-frame state machine. Most public methods
 * set m_aniState, play their clip and store themselves, or the next step, in Action, which Update
 * calls every frame. Because Play does not rewind a clip that is already playing, each repeat call
 * only checks normalizedTime against 0.95 to move on, as in Jump, then JumpLoop, then JumpDown
 * once the hero is just on ground, then Run. Clip speed is standardSpeed passed through
 * FixByTimeScale.
 */
using UnityEngine;

public class HeroAnimationCtrl : MonoBehaviour {
	public delegate void AnimationHandle ();

	public enum AnimationState
	{
		idle,
		run,
		turnLeft,
		turnRight,
		jump,
		jumpLoop,
		jumpDown,
		slide,
		dead,
		fly,
		start_stand,
		start_begin,
		stand,
	}

	/// <summary>
	/// Per-frame step run by Update; null means no follow-up, and the last clip is left as it is.
	/// </summary>
	AnimationHandle Action;
	[System.Serializable]
	public class AnimationSet
	{
		public AnimationClip animation;
		public float standardSpeed = 1;
	}
	public AnimationSet idle;
	public AnimationSet run;
	public AnimationSet turnLeft;
	public AnimationSet turnRight;

	public AnimationSet jumpUp;
	public AnimationSet jumpLoop;
	public AnimationSet jumpDown;
	public AnimationSet slide;
	public AnimationSet dead;

	public AnimationSet shoot;
	public AnimationSet shootLoop;

	public AnimationSet fly;

	public AnimationSet start_stand;
	public AnimationSet start_begin;
	public AnimationSet stand;

	public AnimationState aniState
	{
		get
		{
			return m_aniState;
		}
	}
	public Hero m_hero;
	public AnimationState m_aniState = AnimationState.idle;
	/// <summary>
	/// Accumulated by Slide on every call and cleared by Run or once slidingTime is passed, so
	/// calling Slide again mid-slide continues the same timer.
	/// </summary>
	float slide_time = 0;
	// Use this for initialization
	void Start () 
	{
		m_hero = gameObject.GetComponent<Hero>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Action != null)
		{
			Action();
		}
	}

	/// <summary>
	/// Play switches at once, while CrossFade blends from the current clip; both reapply the speed
	/// on every call.
	/// </summary>
	void PlayAnimation(AnimationSet aniset)
	{
		animation.Play(aniset.animation.name);
		animation[aniset.animation.name].speed = GameCtrl.Instance.FixByTimeScale(aniset.standardSpeed);
	}

	void CrossFadeAnimation(AnimationSet aniset)
	{
		animation.CrossFade(aniset.animation.name);
		animation[aniset.animation.name].speed = GameCtrl.Instance.FixByTimeScale(aniset.standardSpeed);
	}

	public void Start_Stand()
	{
		Action = new AnimationHandle(Start_Stand);
		m_aniState = AnimationState.start_stand;
		PlayAnimation(start_stand);
		if (animation[start_stand.animation.name].normalizedTime > 0.95f )
		{
			Stand();
		}
	}

	public void Start_Begin()
	{
		// Plays once with no follow-up step.
		Action = null;
		m_aniState = AnimationState.start_begin;
		PlayAnimation(start_begin);
	}

	public void Stand()
	{
		Action = new AnimationHandle(Stand);
		m_aniState = AnimationState.stand;
		CrossFadeAnimation(stand);
	}

	public void Dead()
	{
		Action = new AnimationHandle(Dead);
		m_aniState = AnimationState.dead;
		PlayAnimation(dead);
		// Near the end of the death clip, the step clears itself and stops all animation.
		if (animation[dead.animation.name].normalizedTime > 0.95f )
		{
			Action = null;
			animation.Stop();
		}
	}
	
	public void Stop(){
		Action = null;
		m_aniState = AnimationState.idle;
		animation.Stop();
	}
	public void Run()
	{
		slide_time = 0;
		Action = new AnimationHandle(Run);
		m_aniState = AnimationState.run;
		CrossFadeAnimation(run);
	}
	public void Fly(){
		Action = new AnimationHandle(Fly);
		m_aniState = AnimationState.fly;
		CrossFadeAnimation(fly);
	}
	
	
	public void Jump()
	{
		Action = new AnimationHandle(Jump);
		m_aniState = AnimationState.jump;
		PlayAnimation(jumpUp);
		if (animation[jumpUp.animation.name].normalizedTime > 0.95f )
		{
			JumpLoop();
		}
	}

	public void JumpDown()
	{
		Action = new AnimationHandle(JumpDown);
		m_aniState = AnimationState.jumpDown;
		PlayAnimation(jumpDown);
		if (animation[jumpDown.animation.name].normalizedTime > 0.95f)
		{
			// Action becomes Run directly, so m_aniState still reads jumpDown until Run executes
			// on the next Update; TurnLeft, TurnRight and Slide hand over the same way.
			Action = new AnimationHandle(Run);
		}
	}

	public void JumpLoop()
	{
		Action = new AnimationHandle(JumpLoop);
		m_aniState = AnimationState.jumpLoop;
		PlayAnimation(jumpLoop);
		if (m_hero.IsJustOnGround)
		{
			JumpDown();
		}
	}

	public void TurnLeft()
	{
		// The turn clip starts only on the ground; called in the air, the method only looks at the
		// turn clip's progress and otherwise leaves the current Action running.
		if (m_hero.IsJustOnGround)
		{
			Action = new AnimationHandle(TurnLeft);
			m_aniState = AnimationState.turnLeft;
			PlayAnimation(turnLeft);
		}
		if (animation[turnLeft.animation.name].normalizedTime > 0.95f)
		{
			if (m_hero.IsJustOnGround)
			{
				Action = new AnimationHandle(Run);
			}
			else
			{
				JumpLoop();
			}
		}
	}

	public void TurnRight()
	{
		if (m_hero.IsJustOnGround)
		{
			Action = new AnimationHandle(TurnRight);
			m_aniState = AnimationState.turnRight;
			PlayAnimation(turnRight);
		}
		if (animation[turnRight.animation.name].normalizedTime > 0.95f )
		{
			if (m_hero.IsJustOnGround)
			{
				Action = new AnimationHandle(Run);
			}
			else
			{
				JumpLoop();
			}
		}
	}

	public void Slide()
	{
		slide_time += GameCtrl.Instance.FixByTimeScale(Time.deltaTime);
		Action = new AnimationHandle(Slide);
		m_aniState = AnimationState.slide;
		PlayAnimation(slide);
		if (slide_time > GameInfoData.instance.slidingTime)
		{
			slide_time = 0;
			Action = new AnimationHandle(Run);
		}
	}
}
