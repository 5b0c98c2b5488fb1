/*
 * Keeps a single object alive across scene loads and destroys any later copy. Half a second after
 * waking it sends a registration request with credentials stored in PlayerPrefs, creating them on
 * the first run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameSparks.Api.Responses;
using GameSparks.Api.Requests;

public class GameSparksMangager : MonoBehaviour {

	private static GameSparksMangager instance = null;

	void Awake(){
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (gameObject);
		} else {
			Destroy (gameObject);
		}
		StartCoroutine (Wait ());
	}

	void Register(){
		// Each install registers its own account: a user name and password made once and kept.
		if (!PlayerPrefs.HasKey ("userName")) {
			PlayerPrefs.SetString ("userName", System.Guid.NewGuid ().ToString ());
			PlayerPrefs.SetString ("password", System.Guid.NewGuid ().ToString ());
		}
		new RegistrationRequest ().SetDisplayName ("beethoven").SetPassword (PlayerPrefs.GetString ("password")).SetUserName (PlayerPrefs.GetString ("userName")).Send ((response) => {});
	}

	IEnumerator Wait(){
		yield return new WaitForSeconds (0.5f);
		Register ();
	}
}
