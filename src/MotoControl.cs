/*
 * Drives the player's mount each physics step: it reads the left, right, speed and jump inputs,
 * moves and tilts the transform, runs a parabolic jump, and steps a speed state machine that also
 * picks the camera follow mode. FixedUpdate branches on the shared game state and stops the run
 * sound and animation while paused. Collisions, obstacles and bombs all go through AfterCollider,
 * where a shield absorbs the hit and the flashing flag prevents a crash. Pickups set timers that
 * UpdateItemEffect counts down, and energy feeds a timed skill. InitMoto must run before the first
 * physics step because the animation and audio sources are assigned only there.
 */
using UnityEngine;
using System;

public class MotoControl : MonoBehaviour {

	private Global global;

	[HideInInspector]
	public ControlInput inputControlLeft;
	[HideInInspector]
	public ControlInput inputControlRight;
	[HideInInspector]
	public ControlInput inputControlSpeedUp;
	[HideInInspector]
	public ControlInput inputControlSpeedDown;
	[HideInInspector]
	public ControlInput inputControlJump;

	private new Transform transform;
	/// <summary>
	/// Static, so every instance shares one start position. InitMoto captures it, and the jump
	/// landing and DeathContinueReset return to it.
	/// </summary>
	private static Vector3 motoInitPos;
	private static Vector3 motoinitEulerAngle;
	private Vector3 motoHeadstockInitEulerAngle;
	private Transform motoDashboardNeedle;
	private Transform motoDashboardDisplay;
	private BoxCollider motoBoxCollider;
	/// <summary>
	/// Recorded on a crash or time-out. DeathContinueReset restarts at this z so the run resumes
	/// where it ended.
	/// </summary>
	private Vector3 motoDeathPos;
	[HideInInspector]
	public float minMotoSpeed;
	[HideInInspector]
	public float maxMotoSpeed;
	private int npcCarLayer;
	private Animation myAnimation;
	private bool hasShield;
	private float nowShieldStayTime;
	private bool hasMagnet;
	private float nowMagnetStayTime;
	private float nowEnergy;
	private bool isSkillTime;
	/// <summary>
	/// Extra airtime added to jumpTime. It is set only by the JumpHigh skill.
	/// </summary>
	private float nowJumpAddTime;
	private float inputControlX;
	private float nowJumpTime;
	private bool isJump;
	private bool isFlashMoto;
	private float flashInterval;

	public float jumpTime = 1.0f;
	/// <summary>
	/// Seconds before the shield expires at which the flashing warning begins.
	/// </summary>
	private float shieldWarningTime = 2.0f;
	public float energyReduce = 0.1f;
	public string runAnimation = "horse_galloping";
	public string jumpAnimation = "horse_jump";
	public string deathAnimation = "horse_running_death";
	public string skillAniamtion = "Skill"; 

	[Serializable]
	public class ItemFX
	{
		//static fx; required
		public Transform stayFX;
		
		//pickup fx; optional
		public Transform pickupFX;
		
		//shield explosion/gold explosion
		public Transform breakFX;
	}

	public enum MotoSpeedState
	{
		StartRun,
		Normal,
		SpeedUp,
		SpeedDown,
		SlowDown,
		TimeOutSpeedDown
	}
	private MotoSpeedState nowMotoSpeedState;

	private float _motoMoveSpeed;
	[HideInInspector]
	public float MotoMoveSpeed{
		get{
			return _motoMoveSpeed;
		}
		set{
			if(_motoMoveSpeed == value){
				return;
			}
			float max = maxMotoSpeed;
			value = value > max ? max : (value < 0.00f ? 0 : value);
			_motoMoveSpeed = value;
		}
	}

	private float motoMoveAcc;
	private float motoDrag;

	public enum SkillType
	{
		JumpHigh,
		Fly,
		Eat,
		Rush,
		None
	}
	public SkillType mySkillType = SkillType.None;

	public enum MotoAxis{
		X = 0,
		Y = 1,
		Z = 2
	}
	public MotoAxis motoAxis;
	public bool hasHeadstock;
	public Transform motoHeadstock;
	public bool hasDashboard;
	public float minNeedleAngle;
	public float maxNeedleAngle;
	public float shieldStayTime;
	public float magnetStayTime;
	public float magnetGoldMoveDis;
	public ItemFX fxShield;
	public ItemFX fxMagnet;
	public ItemFX fxCoin;
	public AudioClip runClip;
	public AudioClip collisionClip;
	public AudioClip getGoldClip;
	private AudioSource runSound;
	private AudioSource collisionSound;
	private AudioSource getGoldSound;

	public float highSpeed;
	public float overtakeShowTime;
	public float comboIntervalDistance;
	public float comboIntervalTime;
	public float specialModelIntervalDistance = 600;
	public float specialModelTime = 15;

	[Serializable]
	public struct EatSkill
	{
		public float getTime;
	}
	public EatSkill eatSkill;

	[Serializable]
	public struct FlySkill
	{
		public float flyTime;
		public float flyHigh;
	}
	public FlySkill flySkill;

	[Serializable]
	public struct JumpHighSkill
	{
		public float jumpAddTime;
	}
	public JumpHighSkill jumpHighSkill;

	[Serializable]
	public struct RushSkill
	{
		public float speedUpNum;
	}
	public RushSkill rushSkill;

	public enum MotoState
	{
		Start,
		Run,
		AfterCollide,
		Over,
	}

	void Awake () {
		transform = base.transform;
		global = Global.Instance;
	}

	void FixedUpdate () {
		if(Global.m_gamePause){
			SoundManager(runSound, false);
			if(myAnimation.IsPlaying(runAnimation)){
				myAnimation.Stop(runAnimation);
			}
			return;
		}

		// The running states apply input, jump, speed, pickups and skill in that order, so
		// speed-state changes made from input take effect in the same step.
		switch(Game.Instance.NowGameState)
		{
		case Game.GameState.Run:
		case Game.GameState.WaitSpecialModel:
		case Game.GameState.SpecialModel:
			UpdateMotoDriving();
			UpdateMotoJump();
			UpdateMotoSpeedState();
			UpdateItemEffect();
			UpdateSkillTime();
			UpdateSkillState();
			if(!isJump){
				SoundManager(runSound, true);
			}
			break;
		case Game.GameState.PlayDeathAnimation:
			SoundManager(runSound, false);
			if(!myAnimation.isPlaying){
				Game.Instance.NowGameState = Game.GameState.Over;
			}
			else{
				// While the death animation plays, the moto drifts forward 2 units per second. The
				// state becomes Over only once the animation stops.
				transform.position += new Vector3(0, 0, 2 * Time.deltaTime);
			}
			break;
		case Game.GameState.TimeOut:
			UpdateTimeOutRun();
			UpdateMotoSpeedState();
			break;
		default:
			SoundManager(runSound, false);
			break;
		}

		// The dashboard and the flashing update in every non-paused state, including after death
		// and time-out.
		if(hasDashboard){UpdateDashboardSpeed();}
		if(isFlashMoto){
			FlashMoto();
		}
	}

	/// <summary>
	/// Copies min and max speed, acceleration and drag from the global moto entry at myIndex. It
	/// then resets all inputs, pickups, energy and skill flags and begins in StartRun from speed 0.
	/// </summary>
	public void InitMoto(int myIndex){
		global = Global.Instance;
		minMotoSpeed = global.motos[myIndex].minSpeed;
		maxMotoSpeed = global.motos[myIndex].maxSpeed;
		npcCarLayer = LayerMask.NameToLayer("NpcCar");
		InitSound();
		if(hasHeadstock){motoHeadstockInitEulerAngle = motoHeadstock.localEulerAngles;}
		if(hasHeadstock && hasDashboard){
			motoDashboardNeedle = motoHeadstock.Find("Dashboard/Needle");
			motoDashboardDisplay = motoHeadstock.Find("Dashboard/Display");
		}
		// This captures the current pose as the shared start pose used by later resets.
		motoInitPos = transform.position;
		motoinitEulerAngle = transform.eulerAngles;
		inputControlLeft.isPressed = false;
		inputControlSpeedUp.isPressed = false;
		inputControlSpeedDown.isPressed = false;
		inputControlRight.isPressed = false;
		inputControlJump.nowDirection = ControlInput.GestureTouchDirection.None;
		hasShield = false;
		nowShieldStayTime = 0;
		hasMagnet = false;
		nowMagnetStayTime = 0;
		nowEnergy = 0f;
		isSkillTime = false;
		nowJumpAddTime = 0;
		nowMotoSpeedState = MotoSpeedState.StartRun;
		MotoMoveSpeed = 0f;
		motoMoveAcc = global.motos[myIndex].acc;
		motoDrag = global.motos[myIndex].drag;
		motoBoxCollider = GetComponent<BoxCollider>();
		myAnimation = GetComponent<Animation>();
		transform.position = motoInitPos;
	}

	private void InitSound(){
		runSound = AudioManager.Instance.CreateSoundSource(transform, runClip, 1f, 1f, true, false);
		collisionSound = AudioManager.Instance.CreateSoundSource(transform, collisionClip, 1f, 1f, false, false);
		getGoldSound = AudioManager.Instance.CreateSoundSource(transform, getGoldClip, 1f, 1f, false, false);
	}

	/// <summary>
	/// Plays or stops only on a change of state, so it can be called every step without restarting
	/// the clip.
	/// </summary>
	private void SoundManager(AudioSource soundSource, bool isPlay){
		if(isPlay){
			if(!soundSource.isPlaying){
				soundSource.Play();
			}
		}
		else{
			if(soundSource.isPlaying){
				soundSource.Stop();
			}
		}
	}

	/// <summary>
	/// The lateral input is right minus left. The speed-down button is checked after speed-up, so
	/// it wins when both are pressed, and neither button has any effect during StartRun.
	/// </summary>
	private void UpdateMotoDriving(){

		//Driving test
		inputControlX = 0;
		bool isUpButtonPressed = false;
		if(inputControlRight != null){
			inputControlX = inputControlRight.inputValue;
		}
		if(inputControlLeft != null){
			inputControlX -= inputControlLeft.inputValue;
		}
		if(inputControlSpeedUp.isPressed && nowMotoSpeedState != MotoSpeedState.StartRun){
			nowMotoSpeedState = MotoSpeedState.SpeedUp;
			isUpButtonPressed = true;
		}
		if(inputControlSpeedDown.isPressed && nowMotoSpeedState != MotoSpeedState.StartRun){
			nowMotoSpeedState = MotoSpeedState.SpeedDown;
			isUpButtonPressed = true;
		}
		if(!myAnimation.IsPlaying(jumpAnimation) && !myAnimation.IsPlaying(skillAniamtion)){
			myAnimation.Play(runAnimation);
		}
		// With no button pressed and speed above min, a gap under 4 snaps back to min through
		// Normal. A larger gap decelerates through SlowDown. For example, with min 20, a speed of
		// 23 becomes Normal and a speed of 26 becomes SlowDown.
		if(!isUpButtonPressed && MotoMoveSpeed > minMotoSpeed){
			if(MotoMoveSpeed - minMotoSpeed < 4){
				nowMotoSpeedState = MotoSpeedState.Normal;
			}
			else{
				nowMotoSpeedState = MotoSpeedState.SlowDown;
			}
		}

		// This scales the input by twice the stored gravity sensitivity.
		inputControlX *= LocalDB.gravitySensor + LocalDB.gravitySensor;


		// Sideways movement grows with forward speed. The whole step is skipped if it would leave
		// the road half-width, so the moto is not clamped to the edge.
		float add = inputControlX * MotoMoveSpeed * Time.deltaTime * 0.4f;
		if(Mathf.Abs(transform.position.x + add) < GameScene.Instance.roadHalfSize){
			transform.position += new Vector3(add, 0, 0);
		}
		transform.Translate(new Vector3(0, 0, MotoMoveSpeed) * Time.deltaTime, Space.World);
		
		if(!hasHeadstock){
			// The body eases 10% per step toward a yaw of input times maxMotoTurnAngle. Models
			// with a headstock roll on z instead, and the sign depends on motoAxis.
			float lerpAngle = Mathf.LerpAngle(transform.eulerAngles.y, inputControlX * global.maxMotoTurnAngle, 0.1f);
			transform.eulerAngles = new Vector3(motoinitEulerAngle.x, lerpAngle, motoinitEulerAngle.z);
		}
		else{
			float lerpAngle;
			if(motoAxis == MotoAxis.Y){
				lerpAngle = Mathf.LerpAngle(transform.eulerAngles.z, inputControlX * global.maxMotoTurnAngle, 0.1f);
				transform.eulerAngles = new Vector3(motoinitEulerAngle.x, motoinitEulerAngle.y, lerpAngle);
			}
			else{
				lerpAngle = Mathf.LerpAngle(-transform.eulerAngles.z, inputControlX * global.maxMotoTurnAngle, 0.1f);
				transform.eulerAngles = new Vector3(motoinitEulerAngle.x, motoinitEulerAngle.y, -lerpAngle);
			}
			// The headstock turns toward at most input times 10 degrees, keeping its initial x and
			// z.
			float lerpAngle1 = Mathf.LerpAngle(motoHeadstock.localEulerAngles.y, inputControlX * 10f, 0.1f);
			motoHeadstock.localEulerAngles = new Vector3(motoHeadstockInitEulerAngle.x, lerpAngle1, motoHeadstockInitEulerAngle.z);
		}
	}
	private void UpdateMotoJump(){

		//auto Jump test
		if(inputControlJump.nowDirection == ControlInput.GestureTouchDirection.None && !myAnimation.IsPlaying(jumpAnimation) && !isJump){
			SoundManager(runSound, false);
			myAnimation.Play(jumpAnimation);
			isJump = true;
		}

		//jump test
		if(isJump){
			// The height follows v0*t + a*t²/2 with a = -10, and v0 is chosen so the moto lands
			// after jumpTime + nowJumpAddTime seconds. With 1 s and no bonus, v0 = 5, the peak is
			// 1.25 at 0.5 s, and it lands at 1 s.
			float a = -10f;
			nowJumpTime += Time.deltaTime;
			float v0 = (jumpTime + nowJumpAddTime) * -a /2;
			float h = (v0 + a * nowJumpTime / 2) * nowJumpTime; 
			// The height is set as an absolute y, not as an offset from the start y.
			gameObject.transform.position = new Vector3(transform.position.x, h, transform.position.z);
		}
		// This check runs on every step, even when no jump is active.
		if(transform.position.y <= 0){
			SoundManager(runSound, true);
			nowJumpTime = 0;
			isJump = false;
			transform.position = new Vector3(transform.position.x, motoInitPos.y, transform.position.z);
			inputControlJump.nowDirection = ControlInput.GestureTouchDirection.None;
		}
	}

	/// <summary>
	/// StartRun accelerates until speed passes min and then goes to Normal. Normal holds speed at
	/// min. SpeedUp accelerates up to max. SlowDown decelerates at acc, while SpeedDown and the
	/// time-out state decelerate at acc times drag.
	/// </summary>
	private void UpdateMotoSpeedState(){
		switch(nowMotoSpeedState){
		case MotoSpeedState.StartRun:
			if(MotoMoveSpeed <= minMotoSpeed){
				MotoMoveSpeed += motoMoveAcc * Time.deltaTime;
			}
			else{
				nowMotoSpeedState = MotoSpeedState.Normal;
			}
			Game.Instance.CameraNormalFollow();
			break;
		case MotoSpeedState.Normal:
			MotoMoveSpeed = minMotoSpeed;
			Game.Instance.CameraSpeedDownFollow();
			break;
		case MotoSpeedState.SpeedUp:
			if(MotoMoveSpeed >= maxMotoSpeed)
			{
				MotoMoveSpeed = maxMotoSpeed;
			}
			else{
				MotoMoveSpeed += motoMoveAcc * Time.deltaTime;
			}
			Game.Instance.CameraSpeedUpFollow();
			break;
		case MotoSpeedState.SlowDown:
			if(MotoMoveSpeed <= minMotoSpeed){
				MotoMoveSpeed = minMotoSpeed;
				nowMotoSpeedState = MotoSpeedState.Normal;
			}
			else{
				MotoMoveSpeed -= motoMoveAcc * Time.deltaTime;
				Game.Instance.CameraSpeedDownFollow();
			}
			break;
		case MotoSpeedState.SpeedDown:
			if(MotoMoveSpeed <= minMotoSpeed){
				MotoMoveSpeed = minMotoSpeed;
				nowMotoSpeedState = MotoSpeedState.Normal;
			}
			else{
				MotoMoveSpeed -= motoMoveAcc * Time.deltaTime * motoDrag;
			}
			Game.Instance.CameraSpeedDownFollow();
			break;
		case MotoSpeedState.TimeOutSpeedDown:
			if(MotoMoveSpeed <= 0){
				MotoMoveSpeed = 0;
			}
			else{
				MotoMoveSpeed -= motoMoveAcc * Time.deltaTime * motoDrag;
			}
			Game.Instance.CameraSpeedDownFollow();
			break;
		default:
			break;
		}
	}

	private void UpdateDetectCollisionWithRoad(){
		//detect collision with road
		Vector3 nowMotoPos = transform.position;
		// The distance from the road edge is the half-width minus |x|. A value at or below zero,
		// and at or below warnningLine, counts as a crash.
		float detectCollisionValue = GameScene.Instance.roadHalfSize - (nowMotoPos.x > 0 ? nowMotoPos.x : -nowMotoPos.x);
		if(detectCollisionValue <= GameScene.Instance.warnningLine && detectCollisionValue <= 0){
			AfterCollider();
		}
	}

	void OnTriggerEnter(Collider collider){
		if(collider.gameObject.layer == npcCarLayer){
			// During an active Eat skill, touching an NPC car removes that car and adds goal time
			// instead of crashing.
			if(mySkillType == SkillType.Eat && isSkillTime){
				collider.gameObject.SetActive(false);
				Game.Instance.AddGoalTime(eatSkill.getTime);
			}
			else{
				AfterCollider();
			}
		}
	}

	private void AfterCollider(){
		// A shield absorbs one hit: it is removed, the warning flash stops with all children
		// restored, and the break effect plays.
		if(hasShield){
			hasShield = false;
			if(isFlashMoto){
				isFlashMoto = false;
				ResetFlashMoto();
			}
			if(fxShield.stayFX.gameObject.activeSelf && fxShield.stayFX != null){fxShield.stayFX.gameObject.SetActive(false);}
			if(fxShield.breakFX != null && !fxShield.breakFX.gameObject.activeSelf){
				fxShield.breakFX.gameObject.SetActive(true);
				fxShield.breakFX.GetComponent<ParticleSystem>().Play();
			}
		}
		else{
			// While flashing without a shield, as during the respawn grace after
			// DeathContinueReset, a hit is ignored.
			if(!isFlashMoto){
				inputControlLeft.isPressed = false;
				inputControlSpeedUp.isPressed = false;
				inputControlSpeedDown.isPressed = false;
				inputControlRight.isPressed = false;
				inputControlJump.nowDirection = ControlInput.GestureTouchDirection.None;
				collisionSound.Play();
				motoDeathPos = transform.position;
				if(!myAnimation.IsPlaying(deathAnimation)){
					myAnimation.Play(deathAnimation);
				}
				// Game.Update moves AfterCollide on to PlayDeathAnimation; this only sets
				// AfterCollide.
				Game.Instance.NowGameState = Game.GameState.AfterCollide;
			}
		}
	}

	/// <summary>
	/// Clears the inputs and starts the time-out deceleration. UpdateTimeOutRun then coasts the
	/// moto straight ahead until speed reaches 0 and the game state becomes Over.
	/// </summary>
	public void TimeOutState(){
		inputControlLeft.isPressed = false;
		inputControlSpeedUp.isPressed = false;
		inputControlSpeedDown.isPressed = false;
		inputControlRight.isPressed = false;
		inputControlJump.nowDirection = ControlInput.GestureTouchDirection.None;
		motoDeathPos = transform.position;
		nowMotoSpeedState = MotoSpeedState.TimeOutSpeedDown;
	}

	private void UpdateTimeOutRun(){
		if(!myAnimation.IsPlaying(jumpAnimation)){
			myAnimation.Play(runAnimation);
		}
		transform.eulerAngles = motoinitEulerAngle;
		transform.Translate(new Vector3(0, 0, MotoMoveSpeed) * Time.deltaTime, Space.World);
		if(MotoMoveSpeed <= 0){
			myAnimation.Stop(runAnimation);
			Game.Instance.NowGameState = Game.GameState.Over;
		}
	}

	public void AfterColliderObstacle(){
		AfterCollider();
	}
	/// <summary>
	/// Restarts the pickup particles each time. UpdateItemEffect hides them once they have stopped.
	/// </summary>
	public void GetGold(float addGolds){
		Game.Instance.gold += addGolds;
		getGoldSound.Play();
		if(fxCoin.pickupFX != null && !fxCoin.pickupFX.gameObject.activeSelf){fxCoin.pickupFX.gameObject.SetActive(true);}
		if(fxCoin.pickupFX != null){fxCoin.pickupFX.GetComponent<ParticleSystem>().Play();}
	}

	public void GetMagnet(){
		hasMagnet = true;
		// Resetting the timer means that picking up a magnet again restarts the full duration.
		nowMagnetStayTime = 0;
		if(fxMagnet.pickupFX != null && !fxMagnet.pickupFX.gameObject.activeSelf){fxMagnet.pickupFX.gameObject.SetActive(true);}
		if(fxMagnet.pickupFX != null){fxMagnet.pickupFX.GetComponent<ParticleSystem>().Play();}
		if(!fxMagnet.stayFX.gameObject.activeSelf && fxMagnet.stayFX != null){fxMagnet.stayFX.gameObject.SetActive(true);}
	}

	public void GetShield(){
		hasShield = true;
		nowShieldStayTime = 0;
		// A new shield cancels any expiry warning flash and makes every child visible again.
		isFlashMoto = false;
		ResetFlashMoto();
		if(fxShield.pickupFX != null && !fxShield.pickupFX.gameObject.activeSelf){fxShield.pickupFX.gameObject.SetActive(true);}
		if(fxShield.pickupFX != null){fxShield.pickupFX.GetComponent<ParticleSystem>().Play();}
		if(!fxShield.stayFX.gameObject.activeSelf && fxShield.stayFX != null){fxShield.stayFX.gameObject.SetActive(true);}
	}

	public void GetBomb(){
		AfterCollider();
	}

	public void GetEnergy(float addEnergy){
		// Energy is capped at 1. Gains made during a skill still add to the energy and so lengthen
		// the skill.
		nowEnergy += addEnergy;
		nowEnergy = nowEnergy > 1f ? 1f : nowEnergy;
	}

	private void UpdateSkillTime(){
		// The skill starts when energy reaches 1 and drains at energyReduce per second. For
		// example, 0.1 gives a skill that lasts 10 seconds.
		if(nowEnergy >= 1f && !isSkillTime){
			nowEnergy = 1f;
			isSkillTime = true;
		}
		if(isSkillTime){
			nowEnergy -= energyReduce * Time.deltaTime;
			if(nowEnergy <= 0){
				nowEnergy = 0;
				isSkillTime = false;
			}
		}
	}

	/// <summary>
	/// Only JumpHigh has a per-step effect here. It lengthens jumps, so with jumpTime 1 and
	/// jumpAddTime 0.5, v0 = 7.5, the airtime is 1.5 s and the peak is about 2.81.
	/// </summary>
	private void UpdateSkillState(){
		if(isSkillTime) {
			switch(mySkillType)
			{
			case SkillType.JumpHigh:
				nowJumpAddTime = jumpHighSkill.jumpAddTime;
				break;
			default:
				break;
			}
		}
		else{
			switch(mySkillType)
			{
			case SkillType.JumpHigh:
				nowJumpAddTime = 0;
				break;
			default:
				break;
			}
		}
	}

	private void UpdateItemEffect(){
		//magnet item effect
		if(hasMagnet){
			if(nowMagnetStayTime > magnetStayTime){
				hasMagnet = false;
				fxMagnet.stayFX.gameObject.SetActive(false);
				if(fxMagnet.breakFX != null){
					fxMagnet.breakFX.gameObject.SetActive(true);
					fxMagnet.breakFX.GetComponent<ParticleSystem>().Play();
				}
			}
			else{
				nowMagnetStayTime += Time.deltaTime;
				// While the magnet lasts, it passes this transform and magnetGoldMoveDis to the
				// item manager on every step.
				ItemManager.Instance.SetGoldsMove(true, transform, magnetGoldMoveDis);
			}
		}
		else{
			if(fxMagnet.pickupFX != null){
				if(fxMagnet.pickupFX.gameObject.activeSelf && fxMagnet.pickupFX.GetComponent<ParticleSystem>().isStopped){
					fxMagnet.pickupFX.gameObject.SetActive(false);
				}
			}
			if(fxMagnet.breakFX != null){
				if(fxMagnet.breakFX.gameObject.activeSelf && fxMagnet.breakFX.GetComponent<ParticleSystem>().isStopped){
					fxMagnet.breakFX.gameObject.SetActive(false);
				}
			}
		}

		//shield item effect
		if(hasShield){
			if(nowShieldStayTime > shieldStayTime){
				hasShield = false;
				isFlashMoto = false;
				ResetFlashMoto();
				fxShield.stayFX.gameObject.SetActive(false);
				if(fxShield.breakFX != null){
					fxShield.breakFX.gameObject.SetActive(true);
					fxShield.breakFX.GetComponent<ParticleSystem>().Play();
				}
			}
			else{
				nowShieldStayTime += Time.deltaTime;
				// The flash warning begins once the remaining time is at or below
				// shieldWarningTime. With shieldStayTime 10, flashing starts after 8 seconds.
				if(shieldStayTime - nowShieldStayTime <= shieldWarningTime){
					isFlashMoto = true;
				}
			}
		}
		else{
			if(fxShield.pickupFX != null){
				if(fxShield.pickupFX.gameObject.activeSelf && fxShield.pickupFX.GetComponent<ParticleSystem>().isStopped){
					fxShield.pickupFX.gameObject.SetActive(false);
				}
			}
			if(fxShield.breakFX != null){
				if(fxShield.breakFX.gameObject.activeSelf && fxShield.breakFX.GetComponent<ParticleSystem>().isStopped){
					fxShield.breakFX.gameObject.SetActive(false);
				}
			}
		}

		//gold item effect
		if(fxCoin.pickupFX != null){
			if(fxCoin.pickupFX.gameObject.activeSelf && fxCoin.pickupFX.GetComponent<ParticleSystem>().isStopped){
				fxCoin.pickupFX.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Every 0.2 s of accumulated time, this toggles the visibility of each child except the one
	/// named Audio. That is why ResetFlashMoto must run whenever flashing stops.
	/// </summary>
	private void FlashMoto(){
		flashInterval += Time.deltaTime;
		if(flashInterval > 0.2f){
			flashInterval = 0;
			for(int i=0; i<transform.childCount; i++){
				if(transform.GetChild(i).name != "Audio"){
					transform.GetChild(i).gameObject.SetActive(!transform.GetChild(i).gameObject.activeSelf);
				}	
			}
		}
	}

	private void ResetFlashMoto(){
		for(int i=0; i<transform.childCount; i++){
			if(transform.GetChild(i).name != "Audio"){
				transform.GetChild(i).gameObject.SetActive(true);
			}	
		}
	}

	/// <summary>
	/// Respawns at the start x and y and the crash z, back in StartRun from speed 0, with the pose
	/// and camera reset. It flashes for 1.5 seconds, during which hits without a shield are
	/// ignored.
	/// </summary>
	public void DeathContinueReset(){
		nowMotoSpeedState = MotoSpeedState.StartRun;
		MotoMoveSpeed = 0f;
		transform.position = new Vector3(motoInitPos.x, motoInitPos.y, motoDeathPos.z);
		transform.eulerAngles = motoinitEulerAngle;
		if(hasHeadstock){motoHeadstock.localEulerAngles = motoHeadstockInitEulerAngle;}
		Game.Instance.CameraNormalFollow();
		isFlashMoto = true;
		// The tween is used for its completion callback after 1.5 seconds. The callback ends the
		// flash and clears the steering and jump input.
		Go.to(transform, 1.5f, new GoTweenConfig().onComplete((AbstractGoTween c) => {
			isFlashMoto = false;
			ResetFlashMoto();
			inputControlLeft.isPressed = false;
			inputControlRight.isPressed = false;
			inputControlJump.nowDirection = ControlInput.GestureTouchDirection.None;
		}));
	}

	private void UpdateDashboardSpeed(){
		// Degrees of needle travel per unit of speed. For example, with needle limits -120 and 120
		// and maxSpeed 60, this gives 4 degrees per unit, so a UI speed of 30 puts the needle at
		// 0.
		float angleSub = (Mathf.Abs(minNeedleAngle) + Mathf.Abs(maxNeedleAngle)) / maxMotoSpeed ;
		Vector3 eulerAngle = motoDashboardNeedle.localEulerAngles;
		eulerAngle.z = minNeedleAngle + GameUI.Instance.GameUISpeed * angleSub;
		motoDashboardNeedle.localEulerAngles = eulerAngle;
		// The label shows the UI speed truncated to a whole number, not MotoMoveSpeed.
		motoDashboardDisplay.GetComponent<UILabel>().text = ((int)GameUI.Instance.GameUISpeed).ToString();
	}
}
