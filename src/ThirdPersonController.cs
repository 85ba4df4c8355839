/*
 * Moves a character controller each frame. A downward raycast sets grounding, gravity and jumps
 * change the vertical velocity, and axis input moves the character relative to the camera's yaw
 * while it turns smoothly. The animator flags are sent first in Update, so they show the previous
 * frame's state.
 */
using UnityEngine;


public class ThirdPersonController : MonoBehaviour
{
    public CharacterController controller;
    public Transform cam;

    public float speed;

    public float gravity;   

    Vector3 velocity;

    bool isGrounded;
    public Transform groundCheck;
    public float groundDistance = 2f;
    public LayerMask groundMask;

    public float turnSmoothTime = 0.1f;
    float turnSmoothVelocity;

    public Animator anim;
    public bool IsWalking;
    public bool IsGrounded;
    public ParticleSystem dust;

    const int maxJump = 2;
    int currentJump = 0;

    public float jumpHeight;
    int wallJumpCount = 0;

    [SerializeField] private string wallTag = "Wall";

    public JumpingEffect jumpEffect;

    private void OnControllerColliderHit(ControllerColliderHit hit) {
        if (!hit.collider.CompareTag(wallTag)) return;

        // Any wall contact re-enables the first jump branch in Update, whatever the value of
        // currentJump.
        wallJumpCount = 0;
        if (hit.collider.CompareTag(wallTag))
        {
            var swappable = hit.gameObject.GetComponent<SwapTextures>();
            // GetSwapped stays true after a Swap, so each wall changes its texture only once.
            if (swappable != null && !swappable.GetSwapped())
            {
                swappable.Swap();
            }
        }
    }

    void Update()
    {
        
        anim.SetBool("IsGrounded", IsGrounded);
        anim.SetBool("IsWalking", IsWalking);

        isGrounded = Physics.Raycast(transform.position, Vector3.down, groundDistance, groundMask);

        if (isGrounded && velocity.y <= 0)
        {
            IsGrounded = true;
            currentJump = 0;
            // This runs only when the character isn't rising, so a jump that has just set
            // velocity.y above zero isn't cancelled here.
            velocity.y = -1f;
            
        }

        if(!isGrounded || velocity.y > 0)
        {
            IsGrounded = false;
            velocity.y += gravity * Time.deltaTime;
        }

        if(Input.GetButtonDown("Jump")  && wallJumpCount == 0)
        {
            jumpEffect.PlayJumpsound();
            // gravity must be negative for the square root to be real. With jumpHeight 2 and
            // gravity -9.81 this gives sqrt(78.48), about 8.86 units per second.
            velocity.y = Mathf.Sqrt(jumpHeight * -4f * gravity);
            wallJumpCount++;
            currentJump++;
        }
        else if (Input.GetButtonDown("Jump") && maxJump > currentJump)
        {
            jumpEffect.PlayJumpsound();
            velocity.y = Mathf.Sqrt(jumpHeight * -4f * gravity);
            currentJump++;
        }

        controller.Move(velocity * Time.deltaTime);

        float horizontal = Input.GetAxisRaw("Horizontal");
        float vertical = Input.GetAxisRaw("Vertical");

        Vector3 direction = new Vector3(horizontal, 0f, vertical).normalized;

        IsWalking = false;

        if (direction.magnitude >= 0.1f)
        {
            IsWalking = true;
            // Pushing right (1,0) with a camera yaw of 90 gives a target of 180 degrees, so
            // movement follows the camera's facing.
            float targetAngle = Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg + cam.eulerAngles.y;
            float  angle = Mathf.SmoothDampAngle(transform.eulerAngles.y, targetAngle, ref turnSmoothVelocity, turnSmoothTime);
            transform.rotation = Quaternion.Euler(0f, angle, 0f);

            Vector3 moveDir = Quaternion.Euler(0f, targetAngle, 0f) * Vector3.forward;
            controller.Move(moveDir.normalized * speed * Time.deltaTime);

        }

        if (!IsWalking)
        {
            dust.Play();
        }

    }
}
