/*
 * Runs the player's skills: shield, laser, kill-all, EMP and UAV. Other code starts them through
 * public flags. Update checks each _ControllerUI flag, starts the matching coroutine or method and
 * clears the flag, so setting it once gives one run. The shield instead moves forward one step per
 * frame while useSkill_Shield stays true. Each timed skill turns on its object and UI panel,
 * waits, turns them off, sets its IsOver flag and sets keepTut on the Tutariall_Game in a parent.
 * Player reads useSkill_Laze to block normal shots.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkillPlayer : MonoBehaviour
{
	/// <summary>
	/// Compared with timerShiled, which rises 0.02 per frame. The default of 4 therefore lasts 200
	/// frames, not 4 seconds.
	/// </summary>
	public float timeSkill_Shield = 4;
	public float timeUpSkill_Shield;
	// Shield
	public GameObject shield;

	[HideInInspector]
	public bool skinShieldIsOver;
	[HideInInspector]
	public bool useSkill_Shield;

	public ParticleSystem shiledEfect;

	// Laze
	public GameObject laze;
	public float timeSkill_Laze;
	[HideInInspector]
	public bool useSkill_Laze;
	[HideInInspector]
	public bool useSkill_Laze_ControllerUI;
	[HideInInspector]
	public bool skinLazeIsOver;
	public AudioSource lazeAudi;

	// KAll ALL
	public GameObject killAll;
	[HideInInspector]
	public bool useSkill_KillAll_ControllerUI;
	[HideInInspector]
	public bool useSkill_KillAll;
	[HideInInspector]
	public bool skinKillAllIsOver;
	public GameObject efectKillAll;

	// Skin UAV
	public GameObject _UAV;
	public float timeSkill_UAV;
	private UAV _UAVscript;
	[HideInInspector]
	public bool useSkill_UAV_ControllerUI;
	// SKin EMP
	public GameObject EMP;
	[HideInInspector]
	public bool useSkill_EMP_ControllerUI;
	[HideInInspector]
	public bool useSkill_EMP;
	[HideInInspector]
	public bool skinEMPIsOver;
	public GameObject efectEMP;

	// Timer Skin Shiled
	private float timerShiled;

	// Interface
	UI_Manager uI_Manager;

	// SCrpit Pkayer
	private Player playerScript;

	private Tutariall_Game tutariall_Game;


	/// <summary>
	/// The UAV and EMP objects start hidden. tutariall_Game comes from a parent object, and the
	/// laser, kill-all and EMP coroutines write to it when they finish.
	/// </summary>
	void Start()
	{
		uI_Manager = FindObjectOfType<UI_Manager>();
		_UAVscript = FindObjectOfType<UAV>();
		tutariall_Game = GetComponentInParent<Tutariall_Game>();
		_UAV.SetActive(false);
		playerScript = GetComponent<Player>();
		EMP.SetActive(false);
	}

	// Update is called once per frame
	void Update()
	{
		// Shield_Skill does not yield until the shield ends, so each start does exactly one step
		// in this frame.
		if (useSkill_Shield == true)
		{
			shiledEfect.Play();
			StartCoroutine(Shield_Skill());
		}

		if (useSkill_Laze_ControllerUI == true)
		{
			StartCoroutine(Laze_Skill());
			useSkill_Laze_ControllerUI = false;
		}

		if (useSkill_KillAll_ControllerUI == true)
		{
			StartCoroutine(KillAll_Skill());
			useSkill_KillAll_ControllerUI = false;
		}

		if (useSkill_EMP_ControllerUI == true)
		{
			StartCoroutine(EMP_Skill());
			useSkill_EMP_ControllerUI = false;
		}

		if (useSkill_UAV_ControllerUI == true)
		{
			UAV_Skill();
			useSkill_UAV_ControllerUI = false;
		}
		// Laser sound is on only while sound is enabled, the game is running and the laser is in
		// use.
		if (Sound_Manager.isPlaySound == false || playerScript.isStopGame == true)
		{
			lazeAudi.enabled = false;
		}
		else if (Sound_Manager.isPlaySound == true && playerScript.isStopGame == false && useSkill_Laze == true)
		{
			lazeAudi.enabled = true;
		}
	}
	/// <summary>
	/// One shield step per call. The skill bar drops 0.01 and the other image rises 0.005, and
	/// fillAmount is held between 0 and 1. Over 200 steps, a full skill bar empties after 100.
	/// </summary>
	public IEnumerator Shield_Skill()
	{
		shield.SetActive(true);
		timerShiled += 0.02f;
		uI_Manager.panel_SkinShield.SetActive(true);
		uI_Manager.value_SkillShiled.fillAmount -= 0.01f;
		uI_Manager.value_Shiled_Im.fillAmount += 0.005f;
		// The check right after the reset always passes, so this copy waits timeUpSkill_Shield
		// seconds and then ends. Nothing runs after that wait.
		if (timerShiled >= timeSkill_Shield)
		{
			timerShiled = 0;
			shield.SetActive(false);
			useSkill_Shield = false;
			skinShieldIsOver = true;
			if (timerShiled <= 0)
			{
				yield return new WaitForSeconds(timeUpSkill_Shield);
			}
		}
	}
	/// <summary>
	/// Keeps the laser, its panel and its sound on for timeSkill_Laze seconds of scaled time.
	/// </summary>
	public IEnumerator Laze_Skill()
	{
		useSkill_Laze = true;
		laze.SetActive(true);
		uI_Manager.panel_SkinLaze.SetActive(true);
		if(Sound_Manager.isPlaySound == true && playerScript.isStopGame == false)
		{
			lazeAudi.enabled = true;
		}
		yield return new WaitForSeconds(timeSkill_Laze);
		uI_Manager.panel_SkinLaze.SetActive(false);
		lazeAudi.enabled = false;
		tutariall_Game.keepTut = true;
		laze.SetActive(false);
		skinLazeIsOver = true;
		useSkill_Laze = false;
	}
	/// <summary>
	/// The kill-all area is active for 0.8 seconds. Its effect stays half a second longer through
	/// the Invoke.
	/// </summary>
	public IEnumerator KillAll_Skill()
	{
		killAll.SetActive(true);
		uI_Manager.panel_SkinKillAll.SetActive(true);
		useSkill_KillAll = true;
		efectKillAll.SetActive(true);
		yield return new WaitForSeconds(0.8f);
		uI_Manager.panel_SkinKillAll.SetActive(false);
		killAll.SetActive(false);
		tutariall_Game.keepTut = true;
		Invoke("StopEfectSkinKillAll", 0.5f);
		useSkill_KillAll = false;
		skinKillAllIsOver = true;
	}
	private void StopEfectSkinKillAll()
	{
		efectKillAll.SetActive(false);
	}
	/// <summary>
	/// The EMP object is active for 0.8 seconds. Its effect is hidden 0.8 seconds after that.
	/// </summary>
	public IEnumerator EMP_Skill()
	{
		EMP.SetActive(true);
		uI_Manager.panel_SkinEMP.SetActive(true);
		useSkill_EMP = true;
		efectEMP.SetActive(true);
		yield return new WaitForSeconds(0.8f);
		uI_Manager.panel_SkinEMP.SetActive(false);
		EMP.SetActive(false);
		Invoke("StopEfectSkinEMP", 0.8f);
		tutariall_Game.keepTut = true;
		skinEMPIsOver = true;
		useSkill_EMP = false;
	}


	private void StopEfectSkinEMP()
	{
		efectEMP.SetActive(false);
	}
	/// <summary>
	/// Only shows the UAV and its panel. This method has no timer and sets no IsOver flag.
	/// </summary>
	public void UAV_Skill()
	{
		_UAV.SetActive(true);
		uI_Manager.panel_SkinAUV.SetActive(true);
	}
}
