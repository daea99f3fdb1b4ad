using UnityEngine;

public class DemoEnabler : MonoBehaviour
{

    public bool enableIfDemo;

	/// <summary>
	/// In demo builds the object stays active only if enableIfDemo is set; in full builds only if
	/// it is not.
	/// </summary>
	void Awake()
	{
		bool enable = GameC.inst.isDemoVersion ? enableIfDemo : !enableIfDemo;
        gameObject.SetActive(enable);
    }

}
