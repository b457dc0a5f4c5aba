using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pools the traffic made from Global.npcCars and the bonus-mode gold car that drops bonus items.
/// </summary>
public class NpcCarManager : MonoBehaviour
{
	private static NpcCarManager _instance;

	/// <summary>
	/// Lanes the traffic starts in.
	/// </summary>
	public List<float> npcCarGeneratePosX;
	/// <summary>
	/// How far ahead of the mount a car starts.
	/// </summary>
	public float npcCarWithPos = 80f;
	/// <summary>
	/// How far the mount goes between two new cars.
	/// </summary>
	public float npcCarIntervalDis = 50f;
	/// <summary>
	/// Copies made of each car.
	/// </summary>
	public int createNum = 3;

	public GameObject npcGoldCar;
	/// <summary>
	/// How far ahead of the mount the gold car runs.
	/// </summary>
	public float goldCarWithPos = 20f;
	/// <summary>
	/// How far the gold car goes between two drops.
	/// </summary>
	public float goldCarDropDis = 8f;

	private List<NpcCarControl> allCars;
	private List<NpcCarControl> activeCars;
	private float lastPos;
	private float lastDropPos;

	public static NpcCarManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(NpcCarManager)) as NpcCarManager;
			}
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;
	}

	public void CreateNpcCar()
	{
		allCars = new List<NpcCarControl>();
		activeCars = new List<NpcCarControl>();
		for (int i = 0; i < Global.Instance.npcCars.Count; i++)
		{
			for (int j = 0; j < createNum; j++)
			{
				GameObject car = Instantiate(Global.Instance.npcCars[i].prefab);
				car.transform.parent = transform;
				car.name = Global.Instance.npcCars[i].prefab.name + j;
				car.SetActive(false);
				NpcCarControl control = car.GetComponent<NpcCarControl>();
				control.npcCarType = i;
				allCars.Add(control);
			}
		}
	}

	public void ResetNpcCar()
	{
		lastPos = 0;
		npcGoldCar.SetActive(false);
	}

	/// <summary>
	/// Starts a free car once the mount has gone npcCarIntervalDis since the last one.
	/// </summary>
	public void GenerateNpcCars()
	{
		float z = Game.Instance.myMotoControl.transform.position.z;
		if (z - lastPos < npcCarIntervalDis)
		{
			return;
		}
		List<NpcCarControl> free = allCars.FindAll(c => !activeCars.Contains(c));
		if (free.Count == 0)
		{
			return;
		}
		NpcCarControl car = free[Random.Range(0, free.Count)];
		car.InitNpcCar();
		activeCars.Add(car);
		lastPos = z;
	}

	/// <summary>
	/// Cars 10 or more behind outSign, or hidden, go back to the pool.
	/// </summary>
	public void UpdateActiveCars(float outSign)
	{
		for (int i = activeCars.Count - 1; i >= 0; i--)
		{
			if (activeCars[i].transform.position.z <= outSign - 10f || !activeCars[i].gameObject.activeSelf)
			{
				activeCars[i].gameObject.SetActive(false);
				activeCars.RemoveAt(i);
			}
		}
	}

	public void ClearActiveCars()
	{
		foreach (NpcCarControl car in activeCars)
		{
			car.gameObject.SetActive(false);
		}
		activeCars.Clear();
	}

	public void GenerateNpcGoldCar()
	{
		Vector3 pos = Game.Instance.myMotoControl.transform.position;
		npcGoldCar.transform.position = new Vector3(0f, 0f, pos.z + goldCarWithPos);
		lastDropPos = npcGoldCar.transform.position.z;
		npcGoldCar.SetActive(true);
	}

	public void DisapearNpcGoldCar()
	{
		npcGoldCar.SetActive(false);
	}

	/// <summary>
	/// In bonus mode the gold car keeps its lead on the mount and drops an item every goldCarDropDis.
	/// </summary>
	void FixedUpdate()
	{
		if (Global.m_gamePause || !npcGoldCar.activeSelf || Game.Instance.NowGameState != Game.GameState.SpecialModel)
		{
			return;
		}
		Transform car = npcGoldCar.transform;
		car.position = new Vector3(car.position.x, car.position.y, Game.Instance.myMotoControl.transform.position.z + goldCarWithPos);
		if (car.position.z - lastDropPos >= goldCarDropDis)
		{
			lastDropPos = car.position.z;
			ItemControl.ItemType type = ItemManager.Instance.GenerateSpecialModelItems();
			if (type != ItemControl.ItemType.None)
			{
				ItemManager.Instance.SetSpecialModelItems(type, car.position);
			}
		}
	}
}
