/*
 * When a collider whose tag contains Player enters, moves Way along its local y by twice Distance.
 */
using UnityEngine;

public class Waygenerator : MonoBehaviour {

    public float Distance;
    public GameObject Way;
    bool isMove;
void OnTriggerEnter(Collider Hit)
    {
        if (Hit.tag.Contains("Player"))
        {
            Way.transform.Translate(0, Distance * 2, 0);
        }
      }

}
