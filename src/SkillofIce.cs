using UnityEngine;
using UnityEngine.UI;
using System;

public class SkillofIce : MonoBehaviour {
	void OnEnable(){
		for (int i = 0; i < transform.childCount; i++) {
			// Each child gets a random spot in x -3.6..3.6 and y -3.5..6.4, then is pushed away
			// from the other children.
			transform.GetChild(i).localPosition = new Vector3(UnityEngine.Random.Range(-3.6f,3.6f),UnityEngine.Random.Range(-3.5f,6.4f),0);
			for (int j = 0; j < transform.childCount; j++) {
				if(j != i){
					// Any child within 1 unit on either axis alone is re-rolled. Resetting j
					// restarts the scan at child 0, so with many children this may loop a long time.
					if((Mathf.Abs(transform.GetChild(j).localPosition.x - transform.GetChild(i).localPosition.x) < 1) ||(Mathf.Abs(transform.GetChild(j).localPosition.y - transform.GetChild(i).localPosition.y) < 1)){
						transform.GetChild(j).localPosition = new Vector3(UnityEngine.Random.Range(-3.6f,3.6f),UnityEngine.Random.Range(-3.5f,6.4f),0);
						j = -1;
					}
				}
			}
			float num = UnityEngine.Random.Range(1f,2f);
			transform.GetChild(i).localScale = new Vector3(num,num,1);
			transform.GetChild(i).localEulerAngles = new Vector3(0,0,UnityEngine.Random.Range(0,360));
			transform.GetChild(i).GetComponent<Animator>().speed = UnityEngine.Random.Range(0.5f,1.5f);
			transform.GetChild(i).gameObject.SetActive(true);
		}
	}
}
