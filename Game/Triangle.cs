/*
 * A hinged spinning target. Start takes its colour from the table manager by position, and by
 * owner when one is set, then tints its particle child and material and schedules ShowPointsPopup
 * every three seconds. Once the table has started, Update turns hinge speed into sound, glow and
 * points, and adds the points to a cache that ShowPointsPopup later empties into a popup. A ball
 * hit plays the particles, pushes the ball away and scores the fixed point value through the ball.
 */
using UnityEngine;

[System.Serializable]
public class Triangle : MonoBehaviour
{
    public Player player;
    private int baseStrength = 0;
    private ParticleSystem particles;
    public float fadeSpeed = 3.0f;
    public Color glowColor;
    public int springStrength = 10000;
    public int pointValue = 100;
    private Quaternion startRotation;
    private float fadeStep = 1f;
    private float fadeMinStep;
    private TableManager tableManager;
    private float spin;
    private int direction;
    private float pointsCache = 0f;
    public float baseVolume;

    public virtual void Start ()
    {
        startRotation = transform.rotation;
        tableManager = TableManager.instance;

        if (player != null) {
            glowColor = tableManager.GetColorForPosition (transform.position, player);
        } else {
            glowColor = tableManager.GetColorForPosition (transform.position);
        }

        particles = (ParticleSystem)transform.Find ("Particles").GetComponent (typeof(ParticleSystem));
        particles.startColor = glowColor;
        renderer.material.color = glowColor;
        fadeMinStep = tableManager.fadeMinStep;

        // The sound setting is divided by 70, so a setting of 5 gives about 0.071.
        baseVolume = UnityScript.Lang.UnityBuiltins.parseFloat (GameMusic.instance.soundVolume) / 70f;

        InvokeRepeating ("ShowPointsPopup", 3f, 3f);
    }

    public virtual void Update ()
    {
        if (!tableManager.isStarted) {
            return;
        }

        // A hinge speed of 200 gives spin 1, pitch 3 and the full base volume; a negative speed
        // makes the pitch negative too.
        spin = Mathf.Abs (hingeJoint.velocity) / 200;
        direction = hingeJoint.velocity < 0 ? -1 : 1;

        if (spin > 0 && !audio.isPlaying) {
            audio.Play ();
        }

        audio.pitch = spin * 3 * direction;
        audio.volume = baseVolume * spin;

        // Color.Lerp clamps its factor, so any spin of 1 or more glows at full colour; once the
        // hinge stops, the glow fades from fadeStep by 1/fadeSpeed a second.
        if (spin > fadeMinStep) {
            renderer.material.color = Color.Lerp (Color.black, glowColor, spin);
        } else if (spin == 0 && fadeStep > fadeMinStep) {
            renderer.material.color = Color.Lerp (Color.black, glowColor, fadeStep);
            fadeStep -= Time.deltaTime / fadeSpeed;
        }

        if (spin > 0 &&
            !tableManager.isGameOver) {
            //Positive points only
            float points = Mathf.Abs (hingeJoint.velocity) * Time.deltaTime;
            pointsCache += points;
            // Only whole points reach the table: with 0.7 cached and 0.5 new, the cache becomes
            // 1.2 and (int)1.2 - (int)0.7 adds 1.
            tableManager.AddPoints ((int)pointsCache - (int)(pointsCache - points), player);
        }
    }

    public virtual void ShowPointsPopup ()
    {
        if (pointsCache >= 100f) {
            if (player != null && player.id == 0) {
                tableManager.ShowPointsPopup (transform.position, glowColor, pointsCache.ToString ("#,##0"), true);
            } else {
                tableManager.ShowPointsPopup (transform.position, glowColor, pointsCache.ToString ("#,##0"), false);
            }
			
            pointsCache = 0;
        }
    }
	
    public virtual void OnCollisionEnter (Collision collision)
    {
        if (collision.gameObject.tag != "Ball") {
            return;
        }

        Vector3 pos = collision.contacts [0].point;
        pos.y = 0;
        particles.transform.position = pos;
        particles.transform.LookAt (collision.transform.position);
        particles.Play ();
        if (springStrength > 0) {
            collision.rigidbody.AddForce ((collision.transform.position - transform.position) * springStrength);
        }

        if (pointValue > 0) {
            Ball ball = (Ball)collision.gameObject.GetComponent (typeof(Ball));
            // A triangle owned by a player scores nothing from a null ball; an unowned one scores
            // from any ball, and an ultra ball doubles 100 to 200.
            if (!(player != null && ball.nullBall)) {
                ball.SetColor (glowColor);
                ball.audio.Play ();
                if (ball.ultraBall) {
                    ball.AddPoints (pointValue * 2, player);
                } else {
                    ball.AddPoints (pointValue, player);
                }
            }
        }

        GameMusic.instance.volumeModifier += 0.1f;
    }

    public virtual void ResetRotation ()
    {
        transform.rotation = startRotation;
    }

}
