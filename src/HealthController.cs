/*
 * Tracks a unit's health and runs everything that follows a hit or a death. Start fixes the
 * starting health, taking the player's saved value for the player object, and records it as the
 * full amount for the health bar. getHitWithDamage subtracts damage, rescales the bar and then
 * branches on tag and enemyType: splash damage to neighbours, counting down target buildings
 * toward level completion, summoning helpers through callHelpingNPC, boss explosions, and
 * scheduling DelayedDestroy. DelayedDestroy runs 0.2 seconds later (10 for a player named
 * AirCarrier). It awards cash and coin, fires onDeath once, tears the object down by type, scores
 * XP or destruction points and throws off the gun and turret.
 */
using UnityEngine;
using System.Collections;
using System;
using AssemblyCSharp;


public class HealthController : MonoBehaviour
{
    public int DestructionScore = 10;
    public int BuildingDestructionScore = 10;
    public float splashBombRadius = 15f;
    public float splashBombDamage = 10f;
    public float damage = 10f;
    public float health = 100f;
    public bool noHit;
    public GameObject[] bossExplosion;
    public GameObject[] bossGuns;
    public GameObject Soldier;


    public enum EnemyType
    {
        TANK,
        SOLDIER,
        JEEP,
        LAND_TURRET,
        SHIP,
        TOWER,
        HELICOPTER,
        BUILDING,
        TARGET_BUILDING,
    }

    /// <summary>
    /// Starts as a no-op so it can be invoked without a null check; DelayedDestroy resets it to a
    /// no-op after firing so subscribers run at most once.
    /// </summary>
    public Action<HealthController> onDeath = obj => { };
    public int XP;
    private int hits;
    private Camera MainCameraObject;

    public AudioClip ac;

    public Transform healthBar;
    public GameObject explosionParticle;
    public EnemyType enemyType;
    /// <summary>
    /// Full health captured in Start; the health bar is drawn as health divided by this value.
    /// </summary>
    float totalHealth;

    public float TotalHealth
    {
        get { return totalHealth; }
    }

    public bool Dismiss;
    public int killGoldValue = 0;
    public int killCashValue = 700;
    private float TimeToReclaim = 5.0f;
    private TargetBuildings targetBuildingsScript;
    public GameObject[] ObjectsToDisable;
    void Start()
    {
		// May be null in scenes without target buildings, which is why the countdown further on
		// checks it before use.
		targetBuildingsScript = FindObjectOfType<TargetBuildings>();
        MainCameraObject = GameObject.FindGameObjectWithTag("MainCamera").GetComponentInChildren<Camera>();

        // The player's health comes from saved preferences and overrides the inspector value;
        // totalHealth is taken after this so the bar measures against the loaded amount.
        if (gameObject.CompareTag(Constants.TANK3D_TAG_PLAYER))
        {
            health = PlayerPreferenceManager.GetPlayerHealth();
        }
        totalHealth = health;
    }
    void Update()
    {
        if(gameObject.CompareTag(Constants.TANK3D_TAG_ENEMY)) {
            Vector3 enemyTankLocationInScreenSpace = MainCameraObject.WorldToScreenPoint(gameObject.transform.position);
        }
    }

    public void enableHPSlider(Boolean val)
    {
    }

    public GameObject gun, turret;
    public Color deadColor;
    public Vector3 forceVectorGun;
    public Vector3 forceVectorTurret;

    public Renderer[] toBlackenOnDeath;
    public void getHitWithDamage(float damage)
    {
        // An object already at zero ignores further hits. This also ends splash chains: if
        // building A dies and damages B, and B's death hits A again, A returns here at once.
        if ( health <= 0.0f )
            return;
        hits ++;
        // Example: health 100 and damage 25 leave 75, and the bar's x scale becomes 75/100 = 0.75.
        health -= damage;
        // With noHit the damage is added straight back, so health is unchanged, but the hit is
        // still counted and the hit hook still fires.
        if (noHit)
            health += damage;
        if (healthBar !=  null)
        {
            Vector3 newScale = healthBar.localScale;
            newScale.x =  health/totalHealth;
            healthBar.localScale = newScale;
	    }

        // Tags are checked first, so the BUILDING branch further on is reached only by objects
        // tagged neither enemy nor player.
        if (gameObject.CompareTag(Constants.TANK3D_TAG_ENEMY))
        {
            if (health <= 0.0f)
            {
                if (enemyType == EnemyType.TARGET_BUILDING)
                {
                    Instantiate(explosionParticle, transform.position, transform.rotation);
                    // Collects every collider within splashBombRadius, including this object's
                    // own, which is harmless because its health is already at zero.
                    Collider[] surroundings = Physics.OverlapSphere(transform.position, splashBombRadius);
                    // Requires a SceneToUIPosition component somewhere in the children; without
                    // one this line throws before any splash damage is dealt.
                    gameObject.GetComponentInChildren<SceneToUIPosition>().gameObject.SetActive(false);
                    foreach (Collider item in surroundings)
                    {
                        if (!item.CompareTag(Constants.TANK3D_TAG_PLAYER))
                        {
                            // GetComponent looks only on the collider's own GameObject, so a
                            // HealthController on a parent of that collider is not damaged.
                            HealthController otherEnemyHealthController = item.GetComponent<HealthController>();
                            if (otherEnemyHealthController != null)
                            {
                                print("Damaging" + item.name);
                                otherEnemyHealthController.getHitWithDamage(splashBombDamage);
                            }
                        }
                    }
                    // Sinks the wreck 2 units and tilts it by 0 to 2 degrees on x and z over 0.25
                    // seconds, after an immediate 0.2-unit drop.
                    LeanTween.move(gameObject, transform.position + new Vector3(0, -2f, 0), 0.25f);
                    LeanTween.rotate(gameObject, transform.rotation.eulerAngles + new Vector3(UnityEngine.Random.Range(0f, 2f), 0, UnityEngine.Random.Range(0f, 2f)), 0.25f);
                    gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - 0.2f, gameObject.transform.position.z);


                    FindObjectOfType<SoundManagerScript>().playSound(Constant.Sounds.MISSILEEXPLOSION);
                    if (targetBuildingsScript) {
                        // Example: with three target buildings, the third destruction brings the
                        // count from 1 to 0 and forces level completion.
                        targetBuildingsScript.TargetBuildingsCount--;
                        if (targetBuildingsScript.TargetBuildingsCount == 0)
                        {
                            FindObjectOfType<HUDHandler>().ForceCompleteLevel();
                        }
                    }
                }
                else {
            // Every enemy that is not a target building needs an AIController in its children, or
            // this line throws.
            if (GetComponentInChildren<AIController>().canCallForHelp)
            {
                Debug.Log("calling for help");
                callHelpingNPC();

            }
                Instantiate(explosionParticle, transform.position, transform.rotation);
                // A unit named exactly AirCarrier also deals 5000 damage to each of its boss guns,
                // so they die with it, then starts the staged explosions.
                if (gameObject.name.Equals("AirCarrier"))
                {
                    foreach (GameObject current in bossGuns)
                    {
                        current.GetComponent<HealthController>().getHitWithDamage(5000f);
                    }
                    StartCoroutine(AnimateExplosion());
                }
                }
                // Runs for every enemy death, target buildings included, after the branch above.
                Invoke("DelayedDestroy", 0.2f);

                // Soldiers also switch the animation on their Soldier object to state 10.
                if (enemyType == EnemyType.SOLDIER)
                {
                    Soldier.GetComponent<SoldierAnimScript>().setAnimState(10);
                }
            }
            else if (enemyType != EnemyType.TARGET_BUILDING && health <= GetComponentInChildren<AIController>().minHealthForHelp && GetComponentInChildren<AIController>().canCallForHelp)
            {
                Debug.Log("calling for help");
                callHelpingNPC();

            }

        }
        else if (gameObject.CompareTag(Constants.TANK3D_TAG_PLAYER))
        {
            if (health <= 0.0f)
            {
                Instantiate(explosionParticle, transform.position, transform.rotation);
                if (gameObject.name.Equals("AirCarrier"))
                {
                    StartCoroutine(AnimateExplosion());
                    // A player object named AirCarrier waits 10 seconds, letting the
                    // one-second-spaced boss explosions play before teardown.
                    Invoke("DelayedDestroy", 10f);
                }
                else
                {
                    Invoke("DelayedDestroy", 0.2f);
                }
        }
        }
        else if (enemyType == EnemyType.BUILDING && health <= 0.0f)
        {
            Instantiate(explosionParticle, transform.position, transform.rotation);
            Collider[] surroundings = Physics.OverlapSphere(transform.position, splashBombRadius);
            foreach (Collider item in surroundings)
            {
                if (!item.CompareTag(Constants.TANK3D_TAG_PLAYER))
                {
                    HealthController otherEnemyHealthController = item.GetComponent<HealthController>();
                    if (otherEnemyHealthController != null)
                    {
                        print("Damaging" + item.name);
                        otherEnemyHealthController.getHitWithDamage(splashBombDamage);
                    }
                }
            }
            Invoke("DelayedDestroy", 0.2f);
            LeanTween.move(gameObject, transform.position + new Vector3(0, -2f, 0), 0.25f);
            LeanTween.rotate(gameObject, transform.rotation.eulerAngles + new Vector3(UnityEngine.Random.Range(0f, 2f), 0, UnityEngine.Random.Range(0f, 2f)), 0.25f);
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - 0.2f, gameObject.transform.position.z);


            FindObjectOfType<SoundManagerScript>().playSound(Constant.Sounds.MISSILEEXPLOSION);
        }
        // Hooks are sent to every component on this object; DontRequireReceiver avoids an error
        // when none implements them. A hit ignored by the early return sends neither.
        if (health <= 0)
            SendMessage("HealthControllerDeathHook", SendMessageOptions.DontRequireReceiver);
        else
            SendMessage("HealthControllerHitHook", SendMessageOptions.DontRequireReceiver);
    }


    
    /// <summary>
    /// Sends idle helpers toward the player. It scans objects tagged for air attack, enemy and SAM,
    /// and picks those whose AIController allows going for help and whose batchId matches this
    /// unit's batchId, or its batchIdForHelp when helperIsDifferentBatch is set.
    /// </summary>
    private void callHelpingNPC()
    {
        GameObject[] enemyHelis = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_AIRATTACK);
        foreach (GameObject current in enemyHelis)
        {
            int batchId = this.GetComponentInChildren<AIController>().batchId;

            if (this.GetComponentInChildren<AIController>().helperIsDifferentBatch)
            {
                batchId = this.GetComponentInChildren<AIController>().batchIdForHelp;
            }
            // Every AirAttack or SAM object must have an AIController child, or this line throws.
            if (current.GetComponentInChildren<AIController>().canGoForHelp && current.GetComponentInChildren<AIController>().batchId == batchId)
            {
                Debug.Log(current.name);
                // The destination is the player's position at this moment; helpers are not
                // re-targeted if the player moves.
                Vector3 target_playerVector = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER).transform.position;
                current.GetComponent<UnityEngine.NavMeshAgent>().SetDestination(target_playerVector);
            }
        }
        enemyHelis = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_ENEMY);
        foreach (GameObject current in enemyHelis)
        {
            int batchId = this.GetComponentInChildren<AIController>().batchId;

            if (this.GetComponentInChildren<AIController>().helperIsDifferentBatch)
            {
                batchId = this.GetComponentInChildren<AIController>().batchIdForHelp;
            }
            // Enemy-tagged target buildings have no AIController and are skipped.
            if (current.GetComponentInChildren<AIController>() != null && current.GetComponentInChildren<AIController>().canGoForHelp && current.GetComponentInChildren<AIController>().batchId == batchId)
            {
                Debug.Log(current.name);
                Vector3 target_playerVector = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER).transform.position;
                current.GetComponent<UnityEngine.NavMeshAgent>().SetDestination(target_playerVector);
            }
        }

        enemyHelis = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_SAM);
        foreach (GameObject current in enemyHelis)
        {
            int batchId = this.GetComponentInChildren<AIController>().batchId;

            if (this.GetComponentInChildren<AIController>().helperIsDifferentBatch)
            {
                batchId = this.GetComponentInChildren<AIController>().batchIdForHelp;
            }
            if (current.GetComponentInChildren<AIController>().canGoForHelp && current.GetComponentInChildren<AIController>().batchId == batchId)
            {
                Debug.Log(current.name);
                Vector3 target_playerVector = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER).transform.position;
                current.GetComponent<UnityEngine.NavMeshAgent>().SetDestination(target_playerVector);
            }
        }

    }

    /// <summary>
    /// Calls Explode on each boss explosion object one second apart; with four objects the last
    /// fires three seconds after the first.
    /// </summary>
    IEnumerator AnimateExplosion()
    {
        foreach (GameObject current in bossExplosion)
        {
            current.GetComponent<BossExplosion>().Explode();
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Only waits two seconds; it is started by its string name, so renaming it breaks those
    /// StartCoroutine calls.
    /// </summary>
    IEnumerator showExplosion()
    {
        yield return new WaitForSeconds(2);
    }

    void DelayedDestroy()
    {
        // Any object not tagged as the player pays its kill reward into the shared static totals.
        if (!CompareTag(Constants.TANK3D_TAG_PLAYER))
        {
            Constants.currentCash += killCashValue;

            Constants.currentCoin += killGoldValue;
        }
        else
        {

            // The player's death is animated as a tilt and a fall with physics and the helicopter
            // controller turned off; it returns early and skips all scoring and teardown below.
            rigidbody.isKinematic = true;
            GetComponent<NewHelicopterController>().enabled = false;
            LeanTween.rotateLocal(gameObject, new Vector3(-19.60388f, transform.localRotation.eulerAngles.y, transform.localRotation.eulerAngles.z), 4.5f);
            LeanTween.moveLocalY(gameObject, -2.0226f, 4.9f).setEase(LeanTweenType.easeInQuart);

            onDeath(this);
            onDeath = obj => { };
            return;
        }
        onDeath(this);
        onDeath = obj => { };
        // Tanks and jeeps set this so their rigidbody is not frozen later, leaving the jump
        // animation free to move them.
        bool isSkipDeactivation = false;
        switch (enemyType)
        {
            case EnemyType.TANK:
                // Found by the exact child name AIController; a tank without that child throws
                // here.
                Destroy(transform.FindChild("AIController").gameObject);
                NavMeshAgent agent = GetComponent<NavMeshAgent>();
                Destroy(agent);
                StartCoroutine("showExplosion");
                Debug.Log("TANK Jump");
                gameObject.GetComponent<jumpAndFall>().jump();
                isSkipDeactivation = true;
                if (Dismiss)
                    Invoke("DeactivateTankObject", 5.0f);
                break;
            case EnemyType.HELICOPTER:
                LeanTween.rotateY(gameObject, 2080f, 4f);
                LeanTween.moveY(gameObject, -10f, 3f);
                StartCoroutine("showExplosion");
                // The object is destroyed after 2.3 seconds, before the 3- and 4-second tweens
                // would finish.
                Destroy(gameObject, 2.3f);
                break;

            case EnemyType.JEEP:
                Destroy(transform.FindChild("AIController").gameObject);
                NavMeshAgent agents = GetComponent<NavMeshAgent>();
                Destroy(agents);
                Debug.Log("Jeep Jump");
                gameObject.GetComponent<jumpAndFall>().jump();
                isSkipDeactivation = true;

                StartCoroutine("showExplosion");
                break;

            case EnemyType.LAND_TURRET:
                StartCoroutine("showExplosion");

                // A turret named AirCarrier keeps its AIController child; every turret needs a
                // ShipController, whose turrets are all disabled.
                if(!(transform).gameObject.name.Equals("AirCarrier"))
                Destroy(transform.FindChild("AIController").gameObject);

                foreach (TurretController current in gameObject.GetComponent<ShipController>().shipTurrets)
                {
                    current.enabled = false;
                }

                gameObject.GetComponent<ShipController>().enabled = false;
                NavMeshAgent turretAgents = GetComponent<NavMeshAgent>();
                Destroy(turretAgents);

                break;


            case EnemyType.SHIP:
                Destroy(transform.FindChild("AIController").gameObject);
                NavMeshAgent Shipagents = GetComponent<NavMeshAgent>();
                Destroy(Shipagents);
                LeanTween.rotateLocal(gameObject, gameObject.transform.localRotation.eulerAngles + new Vector3(-25f, 0, 0), 4.5f);
                LeanTween.moveLocalY(gameObject, -3.4f, 4.9f).setEase(LeanTweenType.easeInQuart);
                // Sinking ships lose their main collider so they stop blocking or catching hits.
                collider.enabled = false;
                break;
            case EnemyType.SOLDIER:
                Destroy(transform.FindChild("AIController").gameObject);
                NavMeshAgent soldierAgents = GetComponent<NavMeshAgent>();
                Destroy(soldierAgents);
                // Soldiers must carry a ShipController and a LookAtScript in their children, or
                // these lines throw.
                gameObject.GetComponent<ShipController>().enabled = false;
                gameObject.GetComponentInChildren<LookAtScript>().enabled = false;

                break;
            case EnemyType.TOWER:
                Destroy(transform.FindChild("AIController").gameObject);
                NavMeshAgent towerAgents = GetComponent<NavMeshAgent>();
                Destroy(towerAgents);
                StartCoroutine("showExplosion");
                break;
        }
        Debug.Log("^^^^Killed enemy with XP^^^^:" + XP);
        // Buildings earn destruction points instead of XP; target buildings have no case above and
        // earn XP.
        if (enemyType == EnemyType.BUILDING)
        {
            Scorecard.GetInstance().AddDestructionScore(BuildingDestructionScore);
        }
        else
        {
            Scorecard.GetInstance().AddXP(XP);
        }
        Debug.Log("^^^^Scorecard.GetInstance ().GetXP ()^^^^" + Scorecard.GetInstance().GetXP());
        // Renderer.materials hands back this renderer's own material instances, so only this
        // object is darkened, not others sharing the material.
        for (int i = 0; i < toBlackenOnDeath.Length; i++)
        {
            for (int j = 0; j < toBlackenOnDeath[i].materials.Length; j++)
            {
                toBlackenOnDeath[i].materials[j].color = deadColor;
            }
        }
        // Once retagged, the CompareTag and FindGameObjectsWithTag lookups for enemies and players
        // no longer match this wreck.
        tag = string.Empty;

        foreach (BoxCollider c in gameObject.GetComponents<BoxCollider>())
        {
            c.enabled = false;
        }
        // Only units with a ShipController have their particle systems, rocket children and
        // ObjectsToDisable switched off.
        ShipController shipControllerInstance = GetComponent<ShipController>();
        
        if (shipControllerInstance != null)
        {
            //No need for addition of this physics to for ground beosly we are reisng him above ground
            if (!isSkipDeactivation)
                rigidbody.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
            ParticleSystem[] psChildren = this.GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem item in psChildren)
            {
                item.gameObject.SetActive(false);
            }


            RocketController[] rocketChildren = this.GetComponentsInChildren<RocketController>();
            foreach (RocketController item in rocketChildren)
            {
                item.gameObject.SetActive(false);
            }
            foreach (var item in ObjectsToDisable)
            {
                item.SetActive(false);
            }
            
        }

        // Random.Range with int bounds excludes the maximum, so each horizontal force component is
        // an integer from -10 to 9.
        int minpoint = -10;
        int maxpoint = 10;
        int minpointz = -10;
        int maxpointz = 10;
        
        // The missing-Rigidbody check keeps a second teardown from adding components again; the
        // gun ignores collisions with the body and keeps its configured upward force.
        if (gun != null && gun.GetComponent<Rigidbody>() == null)
        {
            gun.AddComponent<Rigidbody>();
            Physics.IgnoreCollision(gun.AddComponent<BoxCollider>(), this.transform.collider);
            forceVectorGun.Set(UnityEngine.Random.Range(minpoint, maxpoint), forceVectorGun.y, UnityEngine.Random.Range(minpointz, maxpointz));
            gun.rigidbody.AddForce(forceVectorGun, ForceMode.Impulse);
            
        }
        
        if (turret != null && turret.GetComponent<Rigidbody>() == null)
        {
            turret.AddComponent<Rigidbody>();
            Physics.IgnoreCollision(turret.AddComponent<BoxCollider>(), this.transform.collider);
            forceVectorTurret.Set(UnityEngine.Random.Range(minpoint, maxpoint), forceVectorTurret.y, UnityEngine.Random.Range(minpointz, maxpointz));
            turret.rigidbody.AddForce(forceVectorTurret, ForceMode.Impulse);
        }
    }

    /// <summary>
    /// Started by name through Invoke five seconds after a dismissed tank's death.
    /// </summary>
    void DeactivateTankObject()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Waits TimeToReclaim seconds, 5 by default, then destroys the object.
    /// </summary>
    IEnumerator DestroyAfterTime()
    {
        yield return new WaitForSeconds(TimeToReclaim);
        Destroy(gameObject);
    }
}
