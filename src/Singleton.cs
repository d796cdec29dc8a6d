using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    /// <summary>
    /// 싱글톤 구현체
    /// </summary>
    private static T _instance;

    /// <summary>
    /// 씬에서 T 를 찾고, 없거나 파괴되었으면 T 이름의 GameObject 를 만들어 붙인다.
    /// </summary>
    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (T)FindObjectOfType(typeof(T));
                if (_instance == null)
                {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// 어플리케이션 종료시 호출이네
    /// </summary>
    public virtual void OnApplicationQuit()
    {
        Singleton<T>._instance = null;
    }

    /// <summary>
    /// 부모 노드 설정
    /// </summary>
    /// <param name="parentGOName">Parent GO name.</param>
    protected void SetParent(string parentGOName)
    {
        // A null name leaves the parent unchanged.
        if (parentGOName != null)
        {
            // Find skips inactive objects, so an inactive namesake leads to a new object being
            // created.
            GameObject parent = GameObject.Find(parentGOName);
            if (parent == null)
            {
                parent = new GameObject();
                parent.name = parentGOName;
            }
            this.transform.parent = parent.transform;
        }
    }
}
