using UnityEngine;
using IceEngine.Utils;

/// <summary>
/// One road piece. The piece placed in the scene is the pool's template; GameScene drives on copies of it.
/// </summary>
public class SceneObject : MonoBehaviour
{
    public float sceneLength;

    /// <summary>
    /// Pool key and start position, copied to every copy of the template.
    /// </summary>
    [HideInInspector]
    public int poolKey;
    [HideInInspector]
    public Vector3 startPos;

    private bool isPooled;

    void OnEnable()
    {
        isPooled = false;
    }

    /// <summary>
    /// Makes this piece the template of pool key GameScene.P_SCENE + its index in GameScene.scenes.
    /// </summary>
    public void Init()
    {
        poolKey = GameScene.P_SCENE + System.Array.IndexOf(GameScene.Instance.scenes, this);
        startPos = transform.position;
        SafeObjPool<SceneObject>.SetTemplate(poolKey, this, GameScene.Instance.transform);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides the piece, puts it back where its template stands and returns it to the pool, once.
    /// </summary>
    public void Dispose()
    {
        if (isPooled)
            return;
        isPooled = true;
        gameObject.SetActive(false);
        transform.position = startPos;
        SafeObjPool<SceneObject>.Recycle(poolKey, this);
    }

    public void Reset()
    {
        transform.position = startPos;
    }
}
