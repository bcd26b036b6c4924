/*
 * Enemy driven by a NavMeshAgent that wanders, chases and shoots. Each frame, Update tests spheres
 * of sightRange and attackRange against the Isplayer layer. With neither hit it roams to random
 * ground points, with only sight it chases the player, and with both it halts, faces the player
 * and fires on a cooldown. Player projectiles call TakeDamage, which lowers the health bar and,
 * once health reaches zero, removes the enemy half a second later with a death sound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.AI;

public class Enemy : MonoBehaviour
{
    //Navmesh Surface 
    public LayerMask IsGround,Isplayer;
    public Transform player;
    public NavMeshAgent agent;
    private Animator Enemy_Controller;

    //walking states
    public Vector3 Walking;
    bool walkPointSet;
    public float Range;

    //ranges
    public float sightRange,attackRange;
    public bool playerInsightRange,playerInattackRange;

    public int maxHealth = 100;
    public int currentHealth;

    public HealthBar healthBar;

    //attacking 
    public float attackTime;
    public GameObject projectile;
    bool attacked;
    public float attackForwardVelocity;
    public float attackUpwardsVelocity;


    //health
    public float health;
    public float vertOffset;


    void Start() 
    {
        currentHealth = maxHealth;
        healthBar.SetMaxHealth(maxHealth);

        Enemy_Controller = GetComponent<Animator>();
    }

    private void Awake()
    {
        Debug.Log("found");
        // Awake runs before Start and finds the player by the exact object name "Player". If no
        // such object exists, the .transform access throws.
        player = GameObject.Find("Player").transform;
        agent = GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    void Update()
    {
        playerInsightRange = Physics.CheckSphere(transform.position,sightRange,Isplayer);
        playerInattackRange = Physics.CheckSphere(transform.position,attackRange,Isplayer);

        if (!playerInsightRange && !playerInattackRange) walking();

        if(playerInsightRange && !playerInattackRange) chase();

        // If attackRange exceeds sightRange, a player inside attack range but outside sight range
        // meets none of the three conditions. In that case the agent keeps its last destination.
        if(playerInattackRange && playerInsightRange) attack();

    }

    void walking()
    {
        if(!walkPointSet)
        {
            SearchWalkPoint();

        }
        if(walkPointSet)
        {
            agent.SetDestination(Walking);
        }
        if ((transform.position - Walking).magnitude < 1)
        {
            walkPointSet = false;
        }

        Enemy_Controller.SetBool("isWalking", true);
    }
    private void SearchWalkPoint()
    {
        // Float Random.Range includes both ends. With Range 10, the point lies in a 20 by 20
        // square centred on the enemy, at its own height.
        float WalkPointZ = UnityEngine.Random.Range(-Range, Range);
        float WalkPointX = UnityEngine.Random.Range(-Range, Range);

        Walking = new Vector3(transform.position.x + WalkPointX, transform.position.y, transform.position.z + WalkPointZ);

        // A candidate is kept only if a ray cast 2 units straight down from it hits IsGround.
        // Otherwise walkPointSet stays false and a new point is tried next frame.
        if (Physics.Raycast(Walking, -transform.up, 2f, IsGround))
        {
            walkPointSet = true;
        }

    }

    void chase()
    {
        agent.SetDestination(player.position);
        Enemy_Controller.SetBool("isWalking", true);
    }

    void attack()
    {
        agent.SetDestination(transform.position);
        Enemy_Controller.SetBool("isWalking", false);
        transform.LookAt(new Vector3(player.position.x, transform.position.y, player.position.z));
        Enemy_Controller.SetTrigger("isShooting");

        // attacked blocks further shots until ResetAttack runs attackTime seconds later, so the
        // enemy fires at most once per attackTime.
        if (!attacked)
        {
            Rigidbody Enemyprojectile = Instantiate(projectile, transform.position + transform.forward + transform.up, Quaternion.identity).GetComponent<Rigidbody>();

            FindObjectOfType<AudioManager>().AudioTrigger(AudioManager.SoundFXCat.Enemyproj, transform.position,1);
            // Force uses forward, the way the enemy now faces; attackUpwardsVelocity is not applied.
            Enemyprojectile.AddForce(transform.forward * attackForwardVelocity, ForceMode.Impulse);

            attacked = true;

            Invoke("ResetAttack", attackTime);
        }
    }

    void ResetAttack()
    {
        attacked = false;
    }

    public void TakeDamage(int damage)
    {
        currentHealth -= damage;
        // currentHealth feeds the bar, while the separate float health, which is not set in code,
        // decides when the enemy dies.
        health -= damage;


        healthBar.SetHealth(currentHealth);
        

        if (health <= 0)
        {
            Invoke("DestroyEnemy", 0.5f);

        }
    }

    void DestroyEnemy()
    {
        FindObjectOfType<AudioManager>().AudioTrigger(AudioManager.SoundFXCat.enemyDeath, transform.position, 1f);
        Destroy(gameObject);
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, attackRange);

        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, sightRange);
    }
}
