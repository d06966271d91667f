/*
 * Every half second, checks whether the attached particle system and its children are still alive.
 * Once they are not, it deactivates or destroys the object, depending on OnlyDeactivate, and each
 * enable starts the check again.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
	public bool OnlyDeactivate;
			
	void OnEnable()
	{
		StartCoroutine("CheckIfAlive");
	}
	
	IEnumerator CheckIfAlive ()
	{
		ParticleSystem ps = GetComponent<ParticleSystem>();
		while(ps != null) 
		{
			yield return new WaitForSeconds(0.5f);
			if(!ps.IsAlive(true))
			{
				if(OnlyDeactivate)
					this.gameObject.SetActive(false);
				else
					GameObject.Destroy(this.gameObject);
				break;
			}
		}
	}
}
