/*
 * Spawns traffic and zombies ahead of the player during a run. Start finds the tagged player, or
 * instantiates one, and records its z as the baseline for two distance counters. Once the game is
 * started and not over, Update spawns a car every 35 units of travel and otherwise zombies every
 * 25. A timed Invoke chain rotates presentstate through left, right and middle every 5 seconds,
 * and ZombieCreating reads it to choose the spawn pattern. Static lets other scripts reach the
 * instance.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class GameController : MonoBehaviour
{
    public enum ZombieCreateStates
    {
       left,right,middle,
    }
   public  GameObject[] Zombies;
    public GameObject[] car;
    public GameObject playerobject;
   public  float LastPosition;
    public float finalposition;
    public static GameController Static;
    public GameObject hitParticles;
    public GameObject[] playerCars;
    public bool isgameOver;
    public GameObject[] NormalZombie;
    public GameObject explosionPrefab;
    public  Image[] Blood;
    private float startPlayerCarPositionZ;
    public ZombieCreateStates presentstate;
    public bool isGameStarted;
    public int numberofzombiesleft;
	public int numberofzombiesright;
    void OnEnable()
    {
        // Assigned on each enable, so the most recently enabled instance is the one other scripts
        // reach.
        Static = this;
    }
    void Start()
    {
        playerobject = GameObject.FindGameObjectWithTag("Player");
        if (playerobject == null)
        {
            // Only runs when no object tagged Player exists; the saved VehicleIndex, default 0,
            // picks the prefab.
            playerobject = Instantiate(playerCars[PlayerPrefs.GetInt("VehicleIndex", 0)]);
        }
        startPlayerCarPositionZ = playerobject.transform.position.z;
        LastPosition = playerobject.transform.position.z;
        finalposition = playerobject.transform.position.z;
        // Starts the endless left, right, middle cycle; each step schedules the next one 5 seconds
        // later.
        CreateLeft();
    }
    public void onGameStart()
    {
        isGameStarted = true;
    }
    public void onGameStartOff()
    {
        isGameStarted = false;
    }

    public void StartBlood()
    {
        StartCoroutine(BlinkBlood());
    }

    IEnumerator BlinkBlood()
    {
        // The integer overload excludes the maximum, so pos is 0 or 1 and Blood needs at least two
        // entries.
        int pos = UnityEngine.Random.Range(0, 2);
        Blood[pos].gameObject.GetComponent<Image>().enabled = true;
        while(Blood[pos].color.a > 0.0f)
        {
            Color tempColor = Blood[pos].color;
            // Alpha falls by half per second, so a fade from 1 lasts about two seconds before the
            // image is hidden and reset to opaque white.
            tempColor.a -= Time.deltaTime/2;
            Blood[pos].color = tempColor;
            yield return null;
        }
        Blood[pos].gameObject.GetComponent<Image>().enabled = false;
        Blood[pos].color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        
    }
    void Update()
    {
        if (!isGameStarted||isgameOver)
            return;
        // The car check wins. On a frame where both distances pass, only a car spawns and
        // finalposition stays put. From z 0, reaching 26 spawns zombies, and reaching 36 spawns a
        // car.
        if ((playerobject.transform.position.z - LastPosition)>35)
        {
            CreateCars();
            LastPosition = playerobject.transform.position.z;
        }
        else if ((playerobject.transform.position.z - finalposition) > 25)
        {
            ZombieCreating();
            finalposition = playerobject.transform.position.z;
        }
    }
    void CreateCars()
    {
       
        // Places the car 50 units ahead of the player at x 0.
        GameObject temp = Instantiate(car[Random.Range(0, car.Length)], new Vector3(0, 0, playerobject.transform.position.z + 50), Quaternion.identity);
        if (isgameOver)
            return;
        // Removes the car 15 seconds after it spawns.
        Destroy(temp, 15);
       
    }
    void ZombieCreating()
    {
        switch(presentstate)
        {
            case ZombieCreateStates.left:
                // Nothing in this class lowers the counters, so each side spawns at most two
                // zombies here.
                if(numberofzombiesleft<2)
                {
                    Instantiate(Zombies[Random.Range(0, Zombies.Length)], new Vector3(-2.5f, -0.355f, playerobject.transform.position.z + 40f), Quaternion.identity);
                    numberofzombiesleft += 1;
                }
                    
                break;
            case ZombieCreateStates.right:
                if (numberofzombiesright < 2)
                {
                    Instantiate(Zombies[Random.Range(0, Zombies.Length)], new Vector3(3.5f, -0.406f, playerobject.transform.position.z + 30.0f), Quaternion.identity);
                    numberofzombiesright += 1;
                }
                break;
            case ZombieCreateStates.middle:
                // Picks 0 to 19 zombies, since the integer maximum is exclusive.
                int NumberOfZombie = Random.Range(0, 20);
                for (int i = 0; i < NumberOfZombie; i++)
                {
                    Instantiate(NormalZombie[Random.Range(0, NormalZombie.Length)], new Vector3(Random.Range(3, -3),-0.406f, playerobject.transform.position.z + 20.0f+Random.Range(0,30)), Quaternion.identity);
                   
                }
                if (isgameOver)
                    return;
                break;
        }
    }
    void CreateLeft()
    {
        presentstate = ZombieCreateStates.left;
        // Invoke finds methods by name string, so renaming CreateRight or Createmiddle silently
        // stops the cycle.
        Invoke("CreateRight", 5);
    }
    void CreateRight()
    {
        presentstate = ZombieCreateStates.right;
        Invoke("Createmiddle", 5);
    }
    void Createmiddle()
    {
        presentstate = ZombieCreateStates.middle;
		Invoke("CreateLeft", 5);
    }
    public void CreateExplosion(Vector3 pos,Quaternion  rot)
    {
        Instantiate(explosionPrefab, pos, rot);
    }
}
