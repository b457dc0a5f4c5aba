/*
 * Pools every item and places them ahead of the player. CreateItems builds one inactive object
 * list per item table, and an object counts as in use while it is in an active list. GenerateItems
 * rolls how many items to place and which type, and SetItem places one item or, for gold, a row
 * through SetGolds, which can arch a row over a freshly placed obstacle. UpdateActiveItems and
 * ClearActiveItems take items off the active lists, returning them to the pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemManager : MonoBehaviour
{
	[Serializable]
	public struct Item
	{
		public string name;

		public ItemControl.ItemType type;

		public GameObject itemPrefab;

		[Tooltip("在场景中生成数目")]
		public int createNum;

		[Tooltip("出现概率")]
		public float appearProbablity;

		[Tooltip("奖励:金币或时间或能量（0-1）")]
		public float addReward;
	}


	public static ItemManager Instance
	{
		get
		{
			if (ItemManager._instance == null)
			{
				// Falls back to a scene search when Awake has not run yet.
				ItemManager._instance = (UnityEngine.Object.FindObjectOfType(typeof(ItemManager)) as ItemManager);
			}
			return ItemManager._instance;
		}
	}

	private void Awake()
	{
		ItemManager._instance = this;
		global = Global.Instance;
	}

	public void CreateItems()
	{
		this.activeItems = new List<ItemControl>();
		this.allItems = new List<ItemControl>();
		this.allSpecialModelItems = new List<ItemControl>();
		this.activeSpecialModelItems = new List<ItemControl>();

		// Each type's createNum objects sit next to each other in allItems, in the order of items;
		// SetItem and SetGolds find a type's block by summing the counts before it.
		this.activeGeneratePosX = new List<float>(this.npcCarGeneratePosX);
		this.itemTypeNum = this.items.Count;
		for (int i = 0; i < this.itemTypeNum; i++)
		{
			for (int j = 0; j < this.items[i].createNum; j++)
			{
				GameObject item = UnityEngine.Object.Instantiate<GameObject>(this.items[i].itemPrefab);
				item.transform.parent = base.transform;
				item.name = this.items[i].itemPrefab.name + j;
				item.SetActive(false);
				this.allItems.Add(item.GetComponent<ItemControl>());
				if (this.items[i].type == ItemControl.ItemType.Gold)
				{
					// Records where a fresh coin sits, used as the base height of every row.
					this.goldInitPos = item.transform.position;
				}
			}
		}
		for (int k = 0; k < this.specialModelItems.Count; k++)
		{
			for (int l = 0; l < this.specialModelItems[k].createNum; l++)
			{
				GameObject specialItem = UnityEngine.Object.Instantiate<GameObject>(this.specialModelItems[k].itemPrefab);
				specialItem.transform.parent = base.transform;
				specialItem.name = this.specialModelItems[k].itemPrefab.name + l;
				specialItem.SetActive(false);
				this.allSpecialModelItems.Add(specialItem.GetComponent<ItemControl>());
			}
		}

	}

	public void ResetItem()
	{
		this.lastPos = 0;
	}

	public void GenerateItems(bool isAllGold = false)
	{
		// Waits until the player has moved itemGenerateIntervalDis along z since the last round,
		// and skips while the whole pool is in use.
		if (Game.Instance.myMotoControl.transform.position.z - this.lastPos < this.itemGenerateIntervalDis || this.activeItems.Count >= this.allItems.Count)
		{
			return;
		}
		// The lane list is refilled each round, and each placement removes its lane, so one round
		// never uses a lane twice.
		this.activeGeneratePosX = new List<float>(this.npcCarGeneratePosX);
		for (int i = 0; i < this.itemGenerateProbabilitys.Count; i++)
		{
			if (UnityEngine.Random.Range(0f, 1f) > this.itemGenerateProbabilitys[i])
			{
				// A failed roll returns before lastPos is updated, so the next call tries again
				// right away.
				return;
			}
			int typeIndex = -1;
			float probabilitySum = 0f;
			float roll = UnityEngine.Random.Range(0f, 1f);
			if (!isAllGold)
			{
				for (int j = 0; j < this.itemTypeNum; j++)
				{
					// Cumulative pick: with appearProbablity 0.5, 0.3, 0.2 a roll of 0.65 passes
					// 0.5, falls under 0.8 and picks index 1; if the weights add up to less than
					// the roll, no type is picked and the round ends.
					probabilitySum += this.items[j].appearProbablity;
					if (roll < probabilitySum)
					{
						typeIndex = j;
						break;
					}
				}
			}
			else
			{
				for (int k = 0; k < this.items.Count; k++)
				{
					if (this.items[k].type == ItemControl.ItemType.Gold)
					{
						typeIndex = k;
						break;
					}
				}
			}
			if (typeIndex == -1)
			{
				break;
			}
			if (!this.SetItem(typeIndex, false))
			{
				break;
			}
		}
		this.lastPos = Game.Instance.myMotoControl.transform.position.z;
	}

	private bool SetItem(int itemsIndex, bool isGoldOverObstacle = false)
	{
		int sliceStart = 0;
		// With createNum 3, 10, 2 and itemsIndex 2, sliceStart is 13, and allItems[13] and [14]
		// are searched for one not yet active.
		for (int i = 0; i < itemsIndex; i++)
		{
			sliceStart += this.items[i].createNum;
		}
		ItemControl itemControl = null;
		int freeIndex = 0;
		for (int j = 0; j < this.items[itemsIndex].createNum; j++)
		{
			if (!this.activeItems.Contains(this.allItems[sliceStart + j]))
			{
				itemControl = this.allItems[sliceStart + j];
				freeIndex = sliceStart + j;
				break;
			}
		}
		if (itemControl == null)
		{
			return false;
		}
		if (this.items[itemsIndex].type != ItemControl.ItemType.Gold)
		{
			float x = this.activeGeneratePosX[UnityEngine.Random.Range(0, this.activeGeneratePosX.Count)];
			this.activeGeneratePosX.Remove(x);
			float y = itemControl.transform.position.y;
			// Non-gold items keep their own height and go itemWithPos ahead of the player.
			float z = Game.Instance.myMotoControl.transform.position.z + this.itemWithPos;
			itemControl.transform.position = new Vector3(x, y, z);
			this.activeItems.Add(itemControl);
			itemControl.gameObject.SetActive(true);
			itemControl.ItemReset(this.items[itemsIndex].addReward);
		}
		else
		{
			// For gold, freeIndex is the first free coin, and the row of coins starts from that index.
			this.SetGolds(freeIndex, isGoldOverObstacle);
		}
		// The obstacle was just added last to activeItems, which SetGolds reads to find it.
		if (this.items[itemsIndex].type == ItemControl.ItemType.Obstacle && this.goldOverObstacleProbability > UnityEngine.Random.Range(0f, 1f))
		{
			this.SetGoldOverObstacle();
		}
		return true;
	}

	private void SetGolds(int allItemsIndex, bool isGoldOverObstacle)
	{
		Transform obstacle = null;
		if (isGoldOverObstacle)
		{
			obstacle = this.activeItems[this.activeItems.Count - 1].transform;
		}
		// Gives up if the row would run past the pool or the coins, or would reuse a coin that is
		// already shown.
		if (allItemsIndex + this.rowGoldNum > this.allItems.Count)
		{
			return;
		}
		for (int i = 0; i < this.rowGoldNum; i++)
		{
			if (this.allItems[allItemsIndex + i].gameObject.activeSelf || this.allItems[allItemsIndex + i].itemType != ItemControl.ItemType.Gold)
			{
				return;
			}
		}
		float x;
		if (isGoldOverObstacle)
		{
			x = obstacle.position.x;
		}
		else
		{
			x = this.activeGeneratePosX[UnityEngine.Random.Range(0, this.activeGeneratePosX.Count)];
			this.activeGeneratePosX.Remove(x);
		}
		List<float> heights = new List<float>(this.rowGoldNum);
		if (isGoldOverObstacle)
		{
			// For rowGoldNum 5 the half count is 2, heights become 0, h/2, h, h/2, 0 with h the
			// obstacle's renderer height, so the row arches over it.
			for (int j = 0; j < (this.rowGoldNum - 1) / 2; j++)
			{
				heights.Add(j * obstacle.GetComponent<Renderer>().bounds.size.y / ((this.rowGoldNum - 1) / 2));
			}
			List<float> descending = new List<float>(heights);
			heights.Add(obstacle.GetComponent<Renderer>().bounds.size.y);
			descending.Reverse();
			heights.AddRange(descending);
		}
		for (int k = 0; k < this.rowGoldNum; k++)
		{
			ItemControl itemControl = this.allItems[allItemsIndex + k];
			float y;
			if (isGoldOverObstacle)
			{
				y = heights[k] + this.goldInitPos.y;
			}
			else
			{
				y = this.goldInitPos.y;
			}
			// Coins are centred on the placement point: for rowGoldNum 5 and spacing 5 the offsets
			// are -10, -5, 0, 5 and 10.
			float z = Game.Instance.myMotoControl.transform.position.z + this.itemWithPos + (k - (this.rowGoldNum - 1) / 2) * this.goldWithDis;
			itemControl.transform.position = new Vector3(x, y, z);
			this.activeItems.Add(itemControl);
			// Clears the spin left over from earlier use.
			itemControl.transform.eulerAngles = new Vector3(0, 0, 0);
			itemControl.gameObject.SetActive(true);
			itemControl.ItemReset(this.items[this.GetItemIndex(ItemControl.ItemType.Gold, this.items)].addReward);
		}
	}

	private void SetGoldOverObstacle()
	{
		for (int i = 0; i < this.items.Count; i++)
		{
			if (this.items[i].type == ItemControl.ItemType.Gold)
			{
				this.SetItem(i, true);
				break;
			}
		}
	}

	public void SetGoldsMove(bool isMove, Transform moveTarget, float moveDis)
	{
		// Any active coin less than moveDis ahead of the target along z, including ones already
		// behind it, is marked to be pulled in by ItemControl.
		List<ItemControl> items = this.GetItems(ItemControl.ItemType.Gold);
		for (int i = 0; i < items.Count; i++)
		{
			if (items[i].transform.position.z - moveTarget.position.z < moveDis)
			{
				items[i].isMagnet = true;
				items[i].moveTarget = moveTarget;
			}
		}
	}

	private List<ItemControl> GetItems(ItemControl.ItemType type)
	{
		List<ItemControl> list = new List<ItemControl>();
		for (int i = 0; i < this.activeItems.Count; i++)
		{
			if (this.activeItems[i].itemType == type)
			{
				list.Add(this.activeItems[i]);
			}
		}
		return list;
	}

	/*
	1.入口:特殊模式判断
	2.进行随机
	 */
	public ItemControl.ItemType GenerateSpecialModelItems()
	{
		float probabilitySum = 0f;
		// Same cumulative pick as GenerateItems over specialModelItems; returns None when the roll
		// exceeds the weights' total.
		float roll = UnityEngine.Random.Range(0f, 1f);
		ItemControl.ItemType result = ItemControl.ItemType.None;
		for (int i = 0; i < this.specialModelItems.Count; i++)
		{
			probabilitySum += this.specialModelItems[i].appearProbablity;
			if (roll < probabilitySum)
			{
				result = this.specialModelItems[i].type;
				break;
			}
		}
		return result;
	}

	public void SetSpecialModelItems(ItemControl.ItemType itemType, Vector3 pos)
	{
		ItemControl itemControl = null;
		// Finds a free object in the type's block of allSpecialModelItems the same way SetItem
		// does; the item keeps its own height and takes x and z from pos.
		int itemIndex = this.GetItemIndex(itemType, this.specialModelItems);
		int sliceStart = 0;
		for (int i = 0; i < itemIndex; i++)
		{
			sliceStart += this.specialModelItems[i].createNum;
		}
		for (int j = 0; j < this.specialModelItems[itemIndex].createNum; j++)
		{
			if (!this.activeSpecialModelItems.Contains(this.allSpecialModelItems[sliceStart + j]))
			{
				itemControl = this.allSpecialModelItems[sliceStart + j];
				break;
			}
		}
		if (itemControl == null)
		{
			Debug.LogError("not have rewardgold");
			return;
		}

		itemControl.transform.position = new Vector3(pos.x, itemControl.transform.position.y, pos.z);
		this.activeSpecialModelItems.Add(itemControl);
		itemControl.gameObject.SetActive(true);
		itemControl.ItemReset(this.specialModelItems[itemIndex].addReward);
	}

	/// <summary>
	/// Returns the first entry of that type, or -1 when none matches.
	/// </summary>
	public int GetItemIndex(ItemControl.ItemType itemType,List<Item> itemList)
	{
		for (int i = 0; i < itemList.Count; i++)
		{
			if (itemList[i].type == itemType)
			{
				return i;
			}
		}
		return -1;
	}

	public void UpdateActiveItems(float outSign)
	{
		// Walks backward so RemoveAt does not skip the next entry; items more than 10 units behind
		// outSign, or already hidden by a pickup, are dropped, so with outSign 100 anything at z
		// 90 or less is recycled.
		for (int i = this.activeItems.Count - 1; i >= 0; i--)
		{
			ItemControl itemControl = this.activeItems[i];
			if (itemControl.transform.position.z <= outSign - 10f || !itemControl.gameObject.activeSelf)
			{
				itemControl.gameObject.SetActive(false);
				this.activeItems.RemoveAt(i);
			}
		}
	}

	public void UpdateActiveSpecialModelItems(float outSign)
	{
		for (int i = this.activeSpecialModelItems.Count - 1; i >= 0; i--)
		{
			if (this.activeSpecialModelItems[i].transform.position.z <= outSign - 10f || !this.activeSpecialModelItems[i].gameObject.activeSelf)
			{
				this.activeSpecialModelItems[i].gameObject.SetActive(false);
				this.activeSpecialModelItems.RemoveAt(i);
			}
		}
	}

	public void ClearActiveItems()
	{
		for (int i = this.activeItems.Count - 1; i >= 0; i--)
		{
			ItemControl itemControl = this.activeItems[i];
			itemControl.gameObject.SetActive(false);
		}
		// Emptying the lists makes every pooled object free again for SetItem and
		// SetSpecialModelItems.
		this.activeItems.Clear();
		for (int i = 0; i < this.activeSpecialModelItems.Count; i++)
		{
			activeSpecialModelItems[i].gameObject.SetActive(false);
		}
		activeSpecialModelItems.Clear();
	}

	/// <summary>
	/// Items currently placed; membership is what SetItem and SetGolds treat as in use.
	/// </summary>
	[HideInInspector]
	public List<ItemControl> activeItems;

	private Global global;

	private List<ItemControl> allItems;

	private List<ItemControl> allSpecialModelItems;

	private List<ItemControl> activeSpecialModelItems;

	private int itemTypeNum;

	private Vector3 goldInitPos;

	private List<float> activeGeneratePosX;

	private static ItemManager _instance;

	/// <summary>
	/// NPC车，水桶，其它障碍生成的x
	/// </summary>
	public List<float> npcCarGeneratePosX;
	/// <summary>
	/// 对于道具的生成几率:在每次检测时，根据几率判断时候生成
	/// </summary>
	public List<float> itemGenerateProbabilitys;

	/// <summary>
	/// Distance along z the player must travel between generation rounds.
	/// </summary>
	public float itemGenerateIntervalDis;
	/// <summary>
	/// 道具生成距离:z方向
	/// </summary>
	public float itemWithPos;

	/// <summary>
	/// 所有道具description
	/// </summary>
	public List<Item> items;

	/// <summary>
	/// Chance, from 0 to 1, that a placed obstacle gets a row of coins arched over it.
	/// </summary>
	public float goldOverObstacleProbability;
	/// <summary>
	/// 相隔的距离
	/// </summary>
	private float goldWithDis = 5f;


	/// <summary>
	/// Coins per row; SetGolds needs this many free coins next to each other in allItems.
	/// </summary>
	public int rowGoldNum = 5;
	/// <summary>
	/// 上次生成道具的位置
	/// </summary>
	private float lastPos;

	[Tooltip("特殊模式道具")]
	public List<Item> specialModelItems;
}
