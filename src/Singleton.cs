/*
 * Gives each component type T one static Instance. The first object to Awake claims it, and later
 * ones destroy their own GameObject; the persistent variant also keeps the object across scene
 * loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;
    /// <summary>
    /// Null until the first Awake runs, so reading it from another Awake can find nothing.
    /// </summary>
    public static T Instance => instance;
    
    protected virtual void Awake()
    {
        if(instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        
        instance = this as T;
        
    }
    
}


public class PersistentSingleton<T> : Singleton<T> where T : MonoBehaviour
{
    
    protected override void Awake() 
    { 
        base.Awake();
        DontDestroyOnLoad(this.gameObject);
    }
}
