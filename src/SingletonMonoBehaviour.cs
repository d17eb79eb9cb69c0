/*
 * Generic base that gives one shared instance per component type T. Instance is found lazily with
 * FindObjectOfType and cached, and in Awake any component that is not the cached one removes
 * itself.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));

                if (instance == null)
                {
                    Debug.LogError(typeof(T) + "is nothing");
                }
            }

            return instance;
        }
    }

    protected void Awake()
    {
        CheckInstance();
    }


    protected bool CheckInstance()
    {
        if (this == Instance)
            return true;

        // Only this component is destroyed; its GameObject and any other components stay.
        Destroy(this);
        return false;
    }
}
