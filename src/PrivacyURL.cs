/*
 * Opens the privacy policy web page when this object is clicked.
 */
using UnityEngine;

public class PrivacyURL : MonoBehaviour {
	
	void OnClick () {
        Application.OpenURL("http://www.studio.example/privacypolicy.html");
	}
	
}
