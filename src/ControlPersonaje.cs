using UnityEngine;

public class ControlPersonaje : MonoBehaviour
{
    // Variable de entrada horizontal
    private float horizontal;

    // La velocidad de movimiento horizontal del personaje
    public float velocidadMovimiento = 5.0f;

    // La fuerza de salto del personaje
    public float fuerzaSalto = 500.0f;

    // El largo de las piernas del personaje
    public Transform comprobarsuelo;

    // Máscara de las capas que cuentan como suelo
    public LayerMask mascarasuelo;

    // Variable para saber si estoy o no en el suelo
    public bool ensuelo = true;
    /// <summary>
    /// Radius of the ground-probe circle around comprobarsuelo.
    /// </summary>
    private float comprobarradio = 0.44f;

    // Inicializo la variable animator
    private Animator animator;

    // Guardo si el personaje está corriendo
    private bool corriendo;

    void Awake()
    {
        // Configuro el objeto que se queda a la escucha de los eventos de animación, desde el principio
        animator = GetComponent<Animator>();
    }


	void Update ()
    {
        horizontal = Input.GetAxis("Horizontal");

        // Jump fires on button release, and only if the last physics step found ground.
        if (Input.GetButtonUp("Jump") && ensuelo)
        {

            rigidbody2D.AddForce(new Vector2(0, fuerzaSalto));
        }
	}

    /// <summary>
    /// Velocity is read for the animator before this step overwrites it, so animation reflects the
    /// previous physics step.
    /// </summary>
    void FixedUpdate()
    {
        // Compruebo la superposición de círculos
        ensuelo = Physics2D.OverlapCircle(comprobarsuelo.position, comprobarradio, mascarasuelo);

        // Compruebo el movimiento horizontal
        if (rigidbody2D.velocity.x > 0.01f || rigidbody2D.velocity.x < -0.01f)
        {
            // Speeds within ±0.01 count as standing still, so tiny drift doesn't trigger the run
            // animation.
            corriendo = true;
        }
        else
            corriendo = false;

        // Evento de las animaciones
        animator.SetBool("EstaCorriendo", corriendo);
        // Signed velocity, not absolute speed.
        animator.SetFloat("VelX", rigidbody2D.velocity.x);
        animator.SetBool("EstaEnElSuelo", ensuelo);


       // Mover
       rigidbody2D.velocity = new Vector2(velocidadMovimiento * horizontal, rigidbody2D.velocity.y);

    }
}
