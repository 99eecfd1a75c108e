/*
 * Drives one wandering animal. Each frame while the game is in play, it moves the body along its
 * facing according to the current state and sometimes rerolls that state. For objects tagged
 * Animal, it also chases or flees from the player, depending on an aggressiveness value that
 * changes once the animal has taken damage. Health drops through GetHit; Update then runs Death
 * once, which grants rewards, loot and the death animation, and afterwards DelayedDestroy counts
 * down the corpse. Before any Destroy, the object is removed from its spawn point's list and from
 * the shared SpawnAnimalBot.Bots list. OnEnable relies on the Animator cached in Awake.
 */
using UnityEngine;

[RequireComponent( typeof( AudioSource ) ) ]
public class AnimalBotController : MonoBehaviour {

    
    /// <summary>
    /// Set false by Death or by SetActive(false); once false, Update only runs the DelayedDestroy
    /// countdown.
    /// </summary>
    public bool isAlive = true;

    public Renderer meshRenderer;
    public Material[] materials;
    /// <summary>
    /// Index into materials used by Awake; it is replaced by a random valid index when
    /// isRandomMaterial is set, and otherwise must already lie inside the array.
    /// </summary>
    public int materialNumber;
    public bool isRandomMaterial;
    public Transform spine;
    public BotState state;
    public BotType type;

    public bool pickLootIntoInventory = true;
    public GameObject lootPrefab;
    public ItemType lootType = ItemType.Meat;
    
    public int healthCurrent;
    private float attackTimer;

    public float distToFollow = 60;
    public float distToAttack = 5;
    public float moveSpeed = 1;
    public int healthMax = 10;
    public int damage = 1;
    public float attackTime = 1.0f;
    public GameObject attackingPlace;
    /// <summary>
    /// When true, wander movement goes backwards along the facing, and the chase rotation is turned
    /// 180 degrees, so a chasing animal still closes in on the player.
    /// </summary>
    public bool moveback;
    private bool canAttack = true;

    /// <summary>
    /// Starts at 0, so the animal does not translate until an Update branch assigns moveSpeed; it
    /// is multiplied by 5 in Run and by 3 in Walk.
    /// </summary>
    private float _runSpeed;
    /// <summary>
    /// Yaw rate in degrees per second, rerolled in the -65..65 range only on entering Run; Walk
    /// keeps whatever value was last rolled.
    /// </summary>
    private float _turnSpeed;
    /// <summary>
    /// Seconds the corpse stays after Death before DelayedDestroy removes it.
    /// </summary>
    private float _deadTimer = 10f;
    private Animator _animator;
    /// <summary>
    /// Last computed facing, reused as a yaw source by the chase, flee and border-bounce code.
    /// </summary>
    private Quaternion _tq;
    public GameController gameController;
    /// <summary>
    /// An Animal-tagged bot farther than this from the player is destroyed in Update.
    /// </summary>
    public float farDistance = 120f;
    private Transform _playerTrf;

    /// <summary>
    /// Awake sets this true only when both the attack and death clips are assigned; while false,
    /// PlaySound does nothing.
    /// </summary>
    public bool hasSound;
    private AudioSource sound;
    public AudioClip soundAttack;
    public AudioClip soundGetHit;
    public AudioClip soundDeath;

	/// <summary>
	/// Calm turns Aggressive and Weak turns Flee once the animal is damaged within
	/// aggressiveDistanceFromSP of its spawn point; Aggressive falls back to Calm when it is
	/// damaged outside that range.
	/// </summary>
	public BotAggressiveness isAggressive = BotAggressiveness.Calm;
    // Returns speed parameter for the animation based on its state
    private float _speedAnimParam {
        get {
            // Halves the state's underlying enum value, so a value of 3 would give a Speed of 1.5.
            return (int)state / 2f;
        }
    }

    public SpawnAnimalBot parentSpawnPoint;
	public float aggressiveDistanceFromSP = 70f;
	public float currentDistance;
	/// <summary>
	/// Stays 0 when there is no spawn point, so every within-range check against
	/// aggressiveDistanceFromSP passes for such a bot.
	/// </summary>
	public float currentDistanceFromSP;

    // Initialization
    //
    void Awake()
    {
        // Material setup is skipped when no renderer or no materials are assigned.
        if (meshRenderer != null && materials.Length > 0) {
            if(isRandomMaterial)
                materialNumber = Random.Range(0, materials.Length);
            meshRenderer.material = materials[materialNumber];
        }
        if (spine == null)
        {
            spine = transform.FindChild("Spine");
        }
        // If the controller or the player transform cannot be read, the error is logged and
        // _playerTrf stays unset.
        try
        {
            gameController = FindObjectOfType<GameController>();
            _playerTrf = gameController.playerTrf;
        }
        catch(System.Exception e)
        {
            Debug.LogError("AnimalBotController -> gameController or playerTrf is not set\n"+e.Message);
        }
        healthCurrent = healthMax;
        _animator = GetComponent<Animator>();
        sound = GetComponent<AudioSource>();
        if (soundAttack != null && soundDeath != null)
        {
            hasSound = true;
        }
    }

    // Called when we spawn
    //
    void OnEnable() {
        state = BotState.Walk;
        // Every spawn or re-enable restarts in Walk; for fish the Animator parameters are not
        // touched here.
        if (type != BotType.Fish)
        {
            _animator.SetInteger("State", (int)state);
            _animator.SetFloat("Speed", _speedAnimParam);
        }
    }

    // Change state and set animation
    //
    private void ChangeState(BotState newState) {
        state = newState;
        // Each handled case pushes the state to the Animator. Idle and Attack also pass a random
        // 0..1 Randomizer, Run rerolls the turn rate, and Attack leaves Speed as it was; other
        // states only change the field.
        switch (state) {
            case BotState.Idle:
                _animator.SetInteger("State", (int)state);
                _animator.SetFloat("Speed", _speedAnimParam);
                _animator.SetFloat("Randomizer", Random.Range(0f, 1f));
                break;
            case BotState.Run:
                _animator.SetInteger("State", (int)state);
                _animator.SetFloat("Speed", _speedAnimParam);
                _turnSpeed = Random.Range(-65f, 65f);
                break;
            case BotState.Walk:
                _animator.SetInteger("State", (int)state);
                _animator.SetFloat("Speed", _speedAnimParam);
                break;
            case BotState.Attack:
                _animator.SetInteger("State", (int)state);
                _animator.SetFloat("Randomizer", Random.Range(0f, 1f));
                break;
            default:
                break;
        }
    }

    // Update
    //
    void Update() {

        // While the game is not in play nothing ticks, including the corpse timer.
        if (gameController.playerData.gameState != GameState.Play)
        {
            return;
        }

        // Checked before health, so Death runs only once: it clears isAlive, and later frames go
        // straight to the countdown.
        if (!isAlive) {
            DelayedDestroy();
            return;
        }

        if (healthCurrent <= 0)
        {
            Death();
            return;
        }

        if(parentSpawnPoint != null)
            currentDistanceFromSP = Vector3.Distance(parentSpawnPoint.transform.position, transform.position);
        // Aggressiveness is reconsidered only while the animal is below full health.
        if (healthCurrent < healthMax) {
			if (currentDistanceFromSP < aggressiveDistanceFromSP) {
				
				if (isAggressive == BotAggressiveness.Calm) {
					isAggressive = BotAggressiveness.Aggressive;
				} else if (isAggressive == BotAggressiveness.Weak) {
					isAggressive = BotAggressiveness.Flee;
				}
			} else if (isAggressive == BotAggressiveness.Aggressive) {
				isAggressive = BotAggressiveness.Calm;
			}
        }

        // Rotating
        //
        // Walking forward
		if (state == BotState.Run) {
            transform.rotation = Quaternion.Euler(new Vector3(0f, transform.rotation.eulerAngles.y + _turnSpeed * Time.deltaTime, 0f));
            if (!moveback)
                transform.position += transform.forward * _runSpeed * 5f * Time.deltaTime;
            else
                transform.position -= transform.forward * _runSpeed * 5f * Time.deltaTime;

        }
        else if (state == BotState.Walk) {
            transform.rotation = Quaternion.Euler(new Vector3(0f, transform.rotation.eulerAngles.y + _turnSpeed * Time.deltaTime, 0f));

            if (!moveback)
                transform.position += transform.forward * _runSpeed * 3f * Time.deltaTime;
            else
                transform.position -= transform.forward * _runSpeed * 3f * Time.deltaTime;
        }
        // Changing to idle, run or walk in random period of frames
        //
        if ((Time.frameCount % 12) == 0) {
            int r = Random.Range(0, 80);
            if (r == 0) {
                ChangeState(BotState.Idle);
            }
            if (r == 1) {
                ChangeState(BotState.Run);
            }
            if (r == 2) {
                ChangeState(BotState.Walk);
            }
        }

        // ANIMALS ARE FAR AWAY
        //
        if (gameObject.tag == "Animal" ) {

			currentDistance = Vector3.Distance (_playerTrf.position, transform.position);

			// Destroy takes effect at the end of the frame, so the rest of this Update still runs
			// for this bot.
			if (currentDistance > farDistance) {
				if (parentSpawnPoint != null)
					parentSpawnPoint.bots.Remove (gameObject);

                if (SpawnAnimalBot.Bots.Contains(gameObject))
                    SpawnAnimalBot.Bots.Remove(gameObject);

                Destroy(gameObject);
			}

            // MOVE TO TARGET
            //
			if ( currentDistance < distToFollow && isAggressive == BotAggressiveness.Aggressive && currentDistanceFromSP < aggressiveDistanceFromSP) {

                _runSpeed = moveSpeed;
                transform.rotation = Quaternion.Euler(new Vector3(0f, _tq.eulerAngles.y, 0f));

                // Faces the player, then keeps only the yaw so the body stays upright.
                transform.rotation = Quaternion.LookRotation(_playerTrf.position - transform.position, Vector3.up);
                _tq = transform.rotation;
                if (!moveback)
                    transform.rotation = Quaternion.Euler(new Vector3(0f, _tq.eulerAngles.y, 0f));
                else
                    transform.rotation = Quaternion.Euler(new Vector3(0f, _tq.eulerAngles.y + 180f, 0f));

                // Attack cooldown: the timer starts at 0, so the second attack can land two frames
                // after the first. After that, each cooldown lasts about attackTime seconds, and
                // it counts only while this chase branch runs.
                if (!canAttack) {
                    if (attackTimer <= 0) {
                        attackTimer = attackTime;
                        canAttack = true;
                    } else {
                        attackTimer -= Time.deltaTime;
                    }
                }
                else if (Vector3.Distance(_playerTrf.position, attackingPlace.transform.position) < distToAttack) {
                    // Integer Random.Range excludes the upper bound. With a damage of 4, the
                    // player loses 2 to 4 health; with a damage of 1, they lose 0 or 1.
                    gameController.playerData.ChangeHealth(-Random.Range(damage/2,damage+1));
                    PlaySound(soundAttack);
                    ChangeState(BotState.Attack);
                    canAttack = false;
                }


                // Stops closing in inside 75% of the attack distance; with distToAttack at 5, that
                // is 3.75 units.
                if (currentDistance < distToAttack * 0.75f)
                    _runSpeed = 0f;
                else
                    _runSpeed = moveSpeed;
            }
			else if (currentDistance < distToFollow && isAggressive == BotAggressiveness.Flee) {
                transform.rotation = Quaternion.Euler(new Vector3(0f, _tq.eulerAngles.y, 0f));

                transform.rotation = Quaternion.LookRotation(_playerTrf.position - transform.position, Vector3.up);
                _tq = transform.rotation;
                transform.rotation = Quaternion.Euler(new Vector3(0f, _tq.eulerAngles.y + 180f, 0f));

				_runSpeed = moveSpeed;
            }
            else {
                _runSpeed = moveSpeed;
            }

        }

        // Fish are recognised by object name and culled at a fixed 180 units from the player.
        if (gameObject.name == "BotFish") {
            currentDistance = Vector3.Distance(_playerTrf.position, transform.position);

            if (currentDistance > 180f) {
                if (parentSpawnPoint != null) {
                    parentSpawnPoint.bots.Remove(gameObject);
                }
                SpawnAnimalBot.Bots.Remove(gameObject);

                Destroy(gameObject);
            }
            _runSpeed = moveSpeed;
        }
    }


    private void PlaySound(AudioClip clip)
    {
        if (!hasSound || clip == null) return;
        // The clip is swapped only when its name differs from the loaded one.
        if (sound.clip == null || sound.clip.name != clip.name)
            sound.clip = clip;
        sound.Play();
    }

    // bot deactivation, loot pick
    //
    private void Death() {
        isAlive = false;
        state = BotState.Death;
        // Each kill adds a bot count, 50 XP and 50 score.
        GameController.Instance.AddBotCounter();
        GameController.Instance.PlayerXPAdd(50);
        GameController.Instance.scores += 50;

        // The kill counter is indexed by the bot type's enum value.
        gameController.playerData.counterKilled[(int)type]++;

        // Loot goes either straight into the inventory (the loot type plus an animal skin) or, if
        // not, into a dropped lootPrefab when one is set.
        if (pickLootIntoInventory) {
            GameController.Instance.LootTheItem(lootType);
            GameController.Instance.LootTheItem(ItemType.AnimalSkin);
        }
        else if (lootPrefab != null)
            Instantiate(lootPrefab, transform.position, transform.rotation);

        // Fish leave no corpse and are removed at once.
        if (type == BotType.Fish) {
            parentSpawnPoint.bots.Remove(gameObject);
            SpawnAnimalBot.Bots.Remove(gameObject);
            Destroy(gameObject);
            return;
        }
        // Makes the corpse kinematic so physics no longer moves it during the death animation.
        GetComponent<Rigidbody>().isKinematic = true;

        _animator.SetInteger("State", (int)state);


        PlaySound(soundDeath);

    }
    // get damage
    //
    public void GetHit(int dmg) {
        healthCurrent -= dmg;
        // Clamps to 0..healthMax: health 3 hit for 5 ends at 0, and a negative dmg heals no higher
        // than the maximum.
        healthCurrent = Mathf.Clamp(healthCurrent, 0, healthMax);
        PlaySound(soundGetHit);
    }
    
    private void DelayedDestroy() {
        _deadTimer -= Time.deltaTime;
        if (_deadTimer < 0f) {
            if (parentSpawnPoint != null)
            {
                parentSpawnPoint.bots.Remove(gameObject);
            }

            if(SpawnAnimalBot.Bots.Contains(gameObject))
                SpawnAnimalBot.Bots.Remove(gameObject);

            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider col) {
        // Touching a botBorder trigger turns the animal 180 degrees to keep it inside the area.
        if (col.tag == "botBorder") {
            _tq = transform.rotation;
            transform.rotation = Quaternion.Euler(new Vector3(0f, _tq.eulerAngles.y + 180f, 0f));
            
        }
    }

    /// <summary>
    /// Setting false only marks the bot dead, so Update counts it down and removes it without
    /// running Death or granting rewards.
    /// </summary>
    public void SetActive(bool on) {
        isAlive = on;
    }
}
