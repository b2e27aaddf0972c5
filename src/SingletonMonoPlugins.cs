/*
 * A generic base that gives each component type T one shared instance, found in the scene the
 * first time Instance is read. In Awake, the component that Instance resolves to stays. Any other
 * copy destroys only itself, leaving its GameObject in place.
 */
using UnityEngine;

public class SingletonMonoPlugins<T> : MonoBehaviour where T : MonoBehaviour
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
                    Debug.LogError(typeof(T).ToString() + "is nothing");
                }
            }
            return instance;
        }
        set
        {
            instance = value;
        }
    }


    protected virtual void Awake()
    {
        CheckInstance();
    }

    protected bool CheckInstance()
    {
        if (this == Instance)
        {
            return true;
        }

       
        Destroy(this);
        return false;
    }


 
}
