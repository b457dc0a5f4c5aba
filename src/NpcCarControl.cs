/*
 * Moves an NPC horse forward at a fixed base speed and makes it hop over obstacles in its lane.
 * InitNpcCar places it in a random lane ahead of the player and takes a snapshot of the obstacles
 * active at that moment. FixedUpdate alternates between running and a jump state, and the Death
 * state does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class NpcCarControl : MonoBehaviour {

	private enum NpcCarState{
		Run,
		Jump,
		Death
	}

	[HideInInspector]
	public int npcCarType;
	[HideInInspector]
	public bool isOvertake = false;
	private NpcCarState nowNpcCarState;
	private Animation npcHorseAnimation;
	private float npcSpeed;
	/// <summary>
	/// This is filled once at spawn, so obstacles that appear later are never avoided.
	/// </summary>
	private List<Transform> obstacles;
	private bool isJump = false;
	private float jumpTime = 0.0f;

	private string gallopingAnimation = "horse_galloping";
	private string jumpAnimation = "horse_jump";
	private string deathAnimation = "horse_running_death";

	public void InitNpcCar(){
		isOvertake = false;
		isJump = false;
		jumpTime = 0;
		npcSpeed = Global.Instance.npcCars[npcCarType].baseSpeed;
		float generatePosX = NpcCarManager.Instance.npcCarGeneratePosX[UnityEngine.Random.Range(0, NpcCarManager.Instance.npcCarGeneratePosX.Count)];
		float generatePosY = 0;
		// The spawn z is the player's z plus the manager's fixed offset.
		float generatePosZ = Game.Instance.myMotoControl.transform.position.z + NpcCarManager.Instance.npcCarWithPos;
		transform.position = new Vector3(generatePosX, generatePosY, generatePosZ);
		gameObject.SetActive(true);
		npcHorseAnimation = transform.GetComponent<Animation>();
		obstacles = new List<Transform>();
		for(int i=0; i<ItemManager.Instance.activeItems.Count; i++){
			ItemControl nowItem = ItemManager.Instance.activeItems[i];
			if(nowItem.itemType == ItemControl.ItemType.Obstacle){
				obstacles.Add(nowItem.transform);
			}
		}
		nowNpcCarState = NpcCarState.Run;
	}

	void FixedUpdate () {
		if(Global.m_gamePause){return;}
		switch(nowNpcCarState)
		{
		case NpcCarState.Run:
			UpdateNpcCarRun();
			if(!isJump){AvoidObstacle();}
			break;
		case NpcCarState.Jump:
			Jump();
			UpdateNpcCarRun();
			break;
		case NpcCarState.Death:
			break;
		}
	}

	private void UpdateNpcCarRun(){
		if(!npcHorseAnimation.IsPlaying(jumpAnimation)){
			npcHorseAnimation.Play(gallopingAnimation);
		}
		Vector3 pos = transform.position;
		// It advances by the fixed timestep, while the jump height advances by deltaTime.
		pos.z += npcSpeed * Time.fixedDeltaTime;
		transform.position = pos;
	}

	private void AvoidObstacle(){
		for(int i=0; i<obstacles.Count; i++){
			// The x positions must match exactly, and the obstacle must lie between 0 and 9.8
			// units ahead, for the jump to start.
			if(transform.position.x == obstacles[i].position.x){
				if(transform.position.z + 9.8 > obstacles[i].position.z){
					if(transform.position.z < obstacles[i].position.z){
						nowNpcCarState = NpcCarState.Jump;
						break;
					}
				}
			}
		}
	}

	private void Jump(){
		if(!npcHorseAnimation.IsPlaying(jumpAnimation)){
			npcHorseAnimation.Play(jumpAnimation);
			isJump = true;
		}
		//jump test
		if(isJump){
			float accelerateJump = -10f;
			jumpTime += Time.deltaTime;
			// The airtime is fixed at 1 second: v0 = 5, so the height is 5t - 5t², which peaks at
			// 1.25 at t = 0.5 and returns to 0 at t = 1.
			float initialVelocityJump = 1.0f * -accelerateJump /2;
			float height = (initialVelocityJump + accelerateJump * jumpTime / 2) * jumpTime; 
			gameObject.transform.position = new Vector3(transform.position.x, height, transform.position.z);
		}
		// Landing, when height is 0 or below, resets the timer and goes back to running.
		if(transform.position.y <= 0){
			jumpTime = 0;
			isJump = false;
			nowNpcCarState = NpcCarState.Run;
		}
	}
}
