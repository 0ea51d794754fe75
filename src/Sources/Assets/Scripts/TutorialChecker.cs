using UnityEngine;

public class TutorialChecker : MonoBehaviour {

	// Use this for initialization
	public void Start () {
      // Opposite of TutorialHandler: this object is hidden only on the first game.
      int experience = CustomPlayerPrefs.GetInt("Experience", 0);
      if(experience == 0) { // is first game
         this.gameObject.SetActive(false);
      }
	}
}
