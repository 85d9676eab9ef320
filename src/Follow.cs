using UnityEngine;

public class Follow : MonoBehaviour
{
    public GameObject bullet;
    public Transform pos1;
    public Transform pos2;

    private GameObject follow;
    private float dis1;
    private float dis2;

    private Bullet bullet1;
    Vector3 offset;
    Vector3 pos;
    Vector3 pos3;

    private float dis;

    float direction;
    private void Awake()
    {
        pos3 = transform.position;
    }
    private void Start()
    {
        pos3.y = bullet.transform.position.y;
        transform.position = pos3;
        offset = transform.position;
        // The camera already stands at the bullet's height.
        offset.y = 0;
        bullet1 = FindObjectOfType<Bullet>();
        follow = GameObject.FindGameObjectWithTag("Follow");
        direction = 1;

        
    }
    /// <summary>
    /// Runs after movement. The camera keeps its starting x, and its height is the bullet's y.
    /// </summary>
    private void LateUpdate()
    {
        pos = new Vector3(0f, bullet.transform.position.y, 0);
        transform.position = pos + offset;
    }
    private void Update()
    {
        print(pos3);
        dis1 = Vector2.Distance(follow.transform.position, pos1.position);
        dis2 = Vector2.Distance(follow.transform.position, pos2.position);

        // direction flips once, when the x scale is exactly 1 or -1 and follow is nearer pos2.
        if (dis1 > dis2 && direction == 1)
        {
            if (bullet.transform.localScale.x == 1)
            {
                direction = -1;
            }
            if (bullet.transform.localScale.x == -1)
            {
                direction = 1;
            }
        }

        bullet.transform.localScale = new Vector2(direction, 1);

    }
}
