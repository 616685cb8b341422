/*
 * Drives an overhead health bar. Awake finds the child bar at hp/hp, and SetHp moves and scales it
 * to show a 0..1 fraction. Update pins the panel's rotation to 30 degrees about X every frame.
 */
using UnityEngine;
using UnityEngine.UI;

//角色头顶血条组件
public class NamePanelComponent : MonoBehaviour
{
    GameObject cameraGo;
    GameObject hpRootGo;
    GameObject hpGo;
    void Awake()
    {
        Transform tfHpRootGo = gameObject.transform.Find("hp");
        if (tfHpRootGo == null)
        {
            Debug.LogError("NamePanel can not find 'hp'");
            return;
        }
        hpRootGo = tfHpRootGo.gameObject;
        Transform tfHpGo = hpRootGo.transform.Find("hp");
        if (tfHpGo == null)
        {
            Debug.LogError("NamePanel can not find 'hp/hp'");
            return;
        }
        hpGo = tfHpGo.gameObject;
        GameObject go = GameObject.Find("Main Camera");
        if (go == null)
        {
            Debug.LogError("NamePanel can not find 'Main Camera'");
            return;
        }
        cameraGo = go;
    }
    void Update()
    {
        transform.rotation = Quaternion.Euler(30, 0, 0);
    }

    /// <summary>
    /// Needs Awake to have found hp/hp, since hpGo is used directly.
    /// </summary>
    public void SetHp(float percent)
    {
        float p = Mathf.Min(1f, Mathf.Max(0, percent));
        // Example: p 0.5 gives local x -0.15 and width scale 0.1; p 0 gives x -0.3 and width 0.
        hpGo.transform.localPosition = new Vector3(-0.15f * 2 * (1 - p), 0, 0);
        hpGo.transform.localScale = new Vector3(0.2f * p, 0.07f, 1);
    }
}
