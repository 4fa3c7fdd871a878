/*
 * Drives the player's rigidbody from keyboard input and from the tagged surfaces it touches.
 * Collision callbacks set flags for floor contact, boosts, launch pads and death. Update reads
 * keys and picks the current speed and jump force, then FixedUpdate turns those flags into forces.
 * Held keys and pad contact push on every physics step, while a jump is a one-shot request cleared
 * once applied.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class playerMovement : MonoBehaviour
{
    public Rigidbody rb;
    public float normalSpeed = 230f;
    public float boostedSpeed = 500f;
    protected float playerSpeed = 300f;
    public float normalJumpForce = 5f;
    public float boostedJumpForce = 10f;
    public float impulseUpForce = 11f;
    public float impulseBdForce = 11f;
    public float impulseFdForce = 11f;
    protected float jumpForce = 5f;
    protected bool movingfd, movingbd, movingrt, movinglt; 
    protected bool doJump, onFloor, jumpBoost, speedBoost, impulseUp, impulseBack, impulseForward;
    /// <summary>
    /// Counts overlapping floor colliders, so leaving one while still touching another keeps
    /// onFloor true.
    /// </summary>
    protected int floorContacts;

    private void OnCollisionEnter(Collision collision){
        if (collision.gameObject.tag == "Floor"){
            floorContacts++;
            onFloor = true;
        }
        if (collision.gameObject.tag == "jumpBoost"){
            jumpBoost = true;
        }
        if (collision.gameObject.tag == "speedBoost"){
            speedBoost = true;
        }
        if (collision.gameObject.tag == "impulseUp"){
            impulseUp = true;
        }
        if (collision.gameObject.tag == "impulseBack"){
            impulseBack = true;
        }
        if (collision.gameObject.tag == "impulseForward"){
            impulseForward = true;
        }
        if (collision.gameObject.tag == "death"){
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }

    private void OnCollisionExit(Collision collision){
        if (collision.gameObject.tag == "Floor"){
            // Decrement happens first: with two floors touched, leaving one gives 1 > 0 and the
            // player stays grounded, while leaving the last gives 0.
            onFloor = --floorContacts > 0;
        }
        if (collision.gameObject.tag == "jumpBoost"){
            jumpBoost = false;
        }
        if (collision.gameObject.tag == "speedBoost"){
            speedBoost = false;
        }
        if (collision.gameObject.tag == "impulseUp"){
            impulseUp = false;
        }
        if (collision.gameObject.tag == "impulseBack"){
            impulseBack = false;
        }
        if (collision.gameObject.tag == "impulseForward"){
            impulseForward = false;
        }
    }


    // Update is called once per frame
    void Update()
    {
        // A and D steer along the X axis and W and S along Z, and FixedUpdate sets each flag's
        // axis and sign.
        if (Input.GetKey("a")){
            movingbd = true;
        }
        else{
            movingbd = false;
        }
        if (Input.GetKey("d")){
            movingfd = true;
        }
        else{
            movingfd = false;
        }
        if (Input.GetKey("w")){
            movinglt = true;
        }
        else{
            movinglt = false;
        }
        if (Input.GetKey("s")){
            movingrt = true;
        }
        else{
            movingrt = false;
        }
        // Latched until FixedUpdate consumes it, because a key-down seen in Update can fall
        // between physics steps.
        if (Input.GetKeyDown("space") & onFloor){
            doJump = true;
        }

        // Boost values follow contact each frame, so leaving a boost pad brings back the normal
        // values on the next Update.
        if (jumpBoost){
            jumpForce = boostedJumpForce;
        }
        else{
            jumpForce = normalJumpForce;
        }
        if (speedBoost){
            playerSpeed = boostedSpeed;
        }
        else{
            playerSpeed = normalSpeed;
        }
    }

    void FixedUpdate(){
        if (movinglt){
            // Force is scaled by deltaTime, which inside FixedUpdate is the fixed step: 230 × 0.02
            // gives 4.6 per step.
            rb.AddForce(0, 0, -playerSpeed * Time.deltaTime);
        }
        if (movingrt){
            rb.AddForce(0, 0, playerSpeed * Time.deltaTime);
        }
        if (movingfd){
            rb.AddForce(-playerSpeed * Time.deltaTime, 0, 0);
        }
        if (movingbd){
            rb.AddForce(playerSpeed * Time.deltaTime, 0, 0);
        }
        if (doJump){
            // Impulse mode applies jumpForce as an instant momentum change, once per request.
            rb.AddForce(0, jumpForce, 0, ForceMode.Impulse);
            doJump = false;
        }
        // Pad impulses repeat on every physics step while contact lasts, unlike the jump.
        if (impulseUp){
            rb.AddForce(0, impulseUpForce, 0, ForceMode.Impulse);
        }
        if (impulseBack){
            rb.AddForce(impulseBdForce, 0, 0, ForceMode.Impulse);
        }
        if (impulseForward){
            rb.AddForce(-impulseFdForce, 0, 0, ForceMode.Impulse);
        }
    }
}
