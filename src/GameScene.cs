using UnityEngine;
using System.Collections.Generic;
using IceEngine.Utils;
using IceEngine.Extensions;

/// <summary>
/// Streams road pieces from a pool, two active at a time, and reuses a fixed set of checkpoint
/// objects.
/// </summary>
public class GameScene : MonoBehaviour
{
    /// <summary>
    /// Pool key base: road piece i uses key 400 + i.
    /// </summary>
    public const int P_SCENE = 400;

    /// <summary>
    /// Current scene index.
    /// </summary>
    private int sceneIdx;//just like index
    private int sceneLoop;
    private SceneObject activeScene;
    private SceneObject lastScene;	//The previous scene, cache the last scene for the current driver.
    private List<Transform> allCheckTransforms;
    private Transform mainCameraTrans;
    private static GameScene _instance;
    public float roadHalfSize;//road half distance
    public float warnningLine;
    public int minSceneLoop;
    public int maxSceneLoop;
    public int maxSceneNum;
    public float cameraWithSceneDis;//distance
    /// <summary>
    /// The check point prefab.
    /// </summary>
    public List<GameObject> checkPointPrefabs;
    public SceneObject[] scenes;

    /// <summary>
    /// Gets the single instance.
    /// </summary>
    public static GameScene Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (GameScene)(FindObjectOfType(typeof(GameScene)));
            }
            return _instance;
        }
    }

    // Use this for initialization
    void Awake()
    {
        _instance = this;
    }

    void OnDestroy()
    {
        _instance = null;
    }

    private bool isFirstLoad = true;

    /// <summary>
    /// Initializes the scene.
    /// </summary>
    public void InitScene()
    {

        // show first scene
        if (isFirstLoad)
        {
            isFirstLoad = false;
            for (int i = 0; i < scenes.Length; i++) 
            {
                if (scenes[i] == null) 
                    Debug.LogError("secens away hadn't intialized");
                else
                    scenes[i].Init();
            }

            NpcCarManager.Instance.CreateNpcCar();
            ItemManager.Instance.CreateItems();
            InitCheckPoint();
        }

        NpcCarManager.Instance.ResetNpcCar();
        ItemManager.Instance.ResetItem();
        foreach (SceneObject s in scenes)
        {
            s.Reset();
        }


        mainCameraTrans = Camera.main.transform;
        // Two calls place a first piece and a second right after it, so the road ahead is never
        // empty.
        GetScene();
        GetScene();
    }

    /// <summary>
    /// scene load function. load gameobject from the Resources.load
    /// </summary>
    /// <returns>The to game.</returns>
    /// <param name="name">Name.</param>
    public static GameObject LoadGameObject(string name)
    {
        Object res = Resources.Load(name);
        GameObject go = res == null ? null : GameObject.Instantiate(res) as GameObject;

        if (go == null)
        {
            Debug.LogError("The gameObject " + name + " doesn't exist in the Resource fold, please check the resource.");
        }
        return go;
    }

    /// <summary>
    /// Gets the scene.
    /// </summary>
    private void GetScene()
    {
        // The same piece repeats sceneLoop more times, then a new random piece and count are
        // chosen; Random.Range on ints never returns maxSceneLoop or maxSceneNum.
        if (sceneLoop > 0 && sceneIdx >= 0 && sceneIdx < maxSceneNum)
        {
            sceneLoop--;//count the loop time of every scene
        }
        else
        {
            sceneLoop = Random.Range(minSceneLoop, maxSceneLoop);
            sceneIdx = Random.Range(0, maxSceneNum);
        }

        // Only the piece two back is returned; the one being driven on stays.
        if (lastScene != null)
            lastScene.Dispose();

        SceneObject sObj = SafeObjPool<SceneObject>.Get(P_SCENE + sceneIdx);
        GameObject go = sObj.gameObject;
        Transform t = go.transform;
        Vector3 vt = t.position;

        if (activeScene != null)
        {
            // 1 meter overlap avoid a gap appears between two scenes
            t.position = new Vector3(vt.x, vt.y, activeScene.transform.position.z + activeScene.sceneLength - 1f);
        }

        go.SetActive(true);
        lastScene = activeScene;
        activeScene = sObj;
    }

    /// <summary>
    /// load check point prefabs to get target distance for different levels
    /// </summary>
    private void InitCheckPoint()
    {
        allCheckTransforms = new List<Transform>();
        for (int i = 0; i < checkPointPrefabs.Count; i++)
        {
            GameObject tempGameObject = GameObject.Instantiate(checkPointPrefabs[i]);
            tempGameObject.transform.parent = transform;
            tempGameObject.name = checkPointPrefabs[i].name + i;
            tempGameObject.SetActive(false);
            allCheckTransforms.Add(tempGameObject.transform);
        }
    }

    /// <summary>
    /// Gets the check point.
    /// </summary>
    public void GetCheckPoint(Vector3 pos)
    {
        // Reuses the first inactive checkpoint; if all are active, one error is logged and no
        // checkpoint is placed.
        if (allCheckTransforms.Count > 0)
        {
            for (int i = 0; i < allCheckTransforms.Count; i++)
            {
                if (!allCheckTransforms[i].gameObject.activeSelf)
                {
                    allCheckTransforms[i].gameObject.SetActive(true);
                    allCheckTransforms[i].position = pos;
                    return;
                }
            }
            Debug.LogError("check point not enough");
        }
    }

    /// <summary>
    /// Updates the ground.
    /// </summary>
    public void UpdateGround()
    {
        // if car is close to the last scene，then loading the new scene
        if (mainCameraTrans.position.z >= lastScene.transform.position.z + lastScene.sceneLength + cameraWithSceneDis)
        {
            GetScene();
        }

        for (int i = 0; i < allCheckTransforms.Count; i++)
        {
            if (allCheckTransforms[i].gameObject.activeSelf)
            {
                // A checkpoint is hidden cameraWithSceneDis behind the camera, which frees it for
                // GetCheckPoint.
                if (mainCameraTrans.position.z >= allCheckTransforms[i].position.z + cameraWithSceneDis)
                {
                    allCheckTransforms[i].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// clear all of the decoration scence
    /// </summary>
    private void ClearGround()
    {
        SceneObject[] sObjs = GetComponentsInChildren<SceneObject>();
        foreach (SceneObject go in sObjs)
        {
            go.Dispose();
        }
        // lastScene is kept, so the next GetScene still disposes it.
        activeScene = null;

        for (int i=0;i<allCheckTransforms.Count;i++)
        {
            allCheckTransforms[i].gameObject.SetActive(false);
        }
    }

    public void DestroyGameScene()
    {
        ClearGround();
    }
}
