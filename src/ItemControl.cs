/*
 * Drives one pooled pickup or hazard on the track. A trigger contact from an object whose root has
 * a MotoControl applies the effect for itemType and, for most kinds, hides the item so
 * ItemManager's cleanup hands it back to the pool. FixedUpdate spins coins, pulls magnetised coins
 * toward a target and sets off a bomb once the player is near. ItemReset has to run on each reuse,
 * since it sets the coin reward and the bomb's effect reference.
 */
using UnityEngine;

public class ItemControl : MonoBehaviour
{

	public enum ItemType
	{
		Obstacle,//障碍
		Gold,//金币
		BigGold,//大金币
		Magnet,//磁铁
		Shield,//碰撞一次保护
		Bomb,//炸弹
		Time,//时间
		Energy,//能量
		SmilodonChange,//剑齿虎模式
		None,//啥都不存在
	}


	private void OnTriggerEnter(Collider col)
	{
		// Looking on the root means a hit on any child collider of the vehicle counts.
		MotoControl motoControl = col.transform.root.GetComponent<MotoControl>();
		if(motoControl!=null)
		{
			switch(itemType)
			{
				// Obstacles and bombs stay active after a hit; the other handled kinds hide the
				// item.
				case ItemType.Obstacle:
					motoControl.AfterColliderObstacle();
					break;
				case ItemType.Gold:
					motoControl.GetGold(reward);
					isMagnet = false;
					moveTarget = null;
					gameObject.SetActive(false);
					break;
				case ItemType.BigGold:
					motoControl.GetGold(reward);
					isMagnet = false;
					moveTarget = null;
					gameObject.SetActive(false);
					break;
				case ItemType.Shield:
					motoControl.GetShield();
					gameObject.SetActive(false);
					break;
				case ItemType.Magnet:
					motoControl.GetMagnet();
					gameObject.SetActive(false);
					break;
				case ItemType.Bomb:
					motoControl.GetBomb();
					break;
				case ItemType.Time:
					// Time and energy amounts come from the addReward of the matching entry in
					// ItemManager.items, not from reward, which ItemReset only sets for coins.
					Game.Instance.AddGoalTime(ItemManager.Instance.items[ItemManager.Instance.GetItemIndex(ItemType.Time,ItemManager.Instance.items)].addReward);
					gameObject.SetActive(false);
					break;
				case ItemType.SmilodonChange:
					Debug.Log("ok");
					Game.Instance.ChangeMyMoto(Global.MotoType.Smilodon);
					gameObject.SetActive(false);
					break;
				case ItemType.Energy:
					motoControl.GetEnergy(ItemManager.Instance.items[ItemManager.Instance.GetItemIndex(ItemType.Energy,ItemManager.Instance.items)].addReward);
					gameObject.SetActive(false);
					break;
				default:
					break;
			}
		}
	}

	void FixedUpdate(){
		if(itemType == ItemType.Gold || itemType == ItemType.BigGold)
		{
			transform.Rotate (new Vector3 (0,Time.fixedDeltaTime*100,0));
		}
		if(isMagnet && moveTarget!=null)
		{
			// Moves at up to 100 units per second toward a point one unit above the target; once
			// the coin is level with or behind the target along z, the pull stops.
			transform.position = Vector3.MoveTowards (transform.position,new Vector3(moveTarget.position.x,moveTarget.position.y+1,moveTarget.position.z),Time.fixedDeltaTime*100);
			if(transform.position.z <= moveTarget.position.z)
			{
				isMagnet = false;
			}
		}
		if(itemType == ItemType.Bomb)
		{
			//远处检测爆炸
			if(transform.position.z - Game.Instance.myMotoControl.transform.position.z <= 15 && !isBomb)
			{
				// Fires when the bomb is 15 units or less ahead of the player's vehicle along z;
				// isBomb keeps it to one explosion per reuse, and ItemReset clears it.
				isBomb = true;
				GetBomb();
			}
		}
	}

	#region 关卡道具
	[HideInInspector]
	public bool isMagnet = false;

	[HideInInspector]
	public Transform moveTarget;
	#endregion

	#region 特殊模式
	private float reward; 
	#endregion
	public void ItemReset(float addGolds)
	{
		if(itemType == ItemType.Gold || itemType == ItemType.BigGold)
		{
			reward = addGolds;
			isMagnet = false;
			moveTarget = null;
		}
		if(itemType == ItemType.Bomb)
		{
			isBomb = false;
			// The explosion is the child with this name; every other child is the bomb's visible
			// body, shown again here while the effect is hidden.
			fxBomb = transform.Find("CFXM2_WWExplosion");
			for(int i=0;i<transform.childCount;i++)
			{
				if(transform.GetChild(i)!=fxBomb)
				transform.GetChild(i).gameObject.SetActive(true);
			}
			fxBomb.gameObject.SetActive(false);
		}
	}
	private Transform fxBomb;
	private bool isBomb = false;
	/// <summary>
	/// Shows the explosion and hides the body, relying on fxBomb having been found by ItemReset.
	/// </summary>
	private void GetBomb()
	{
		fxBomb.gameObject.SetActive(true);
		if(itemType == ItemType.Bomb)
		{
			for(int i=0;i<transform.childCount;i++)
			{
				if(transform.GetChild(i)!=fxBomb)
				transform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}

	public ItemType itemType;
}
