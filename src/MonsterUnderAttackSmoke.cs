/*
 * Keeps a pool of 24 smoke puffs under this transform and bursts them outward on each hit, adding
 * a new light effect each time. Awake creates the puffs once as inactive children. CreateSmokeAni
 * then resets every child whose name contains Smoke, gives it a random direction, distance and
 * travel time, and activates it.
 */
using UnityEngine;

public class MonsterUnderAttackSmoke : MonoBehaviour
{
    public Transform smokeTrans;
    public Transform muncherLightPrefab;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void Awake()
    {
        for (int i = 0; i < 24; i++) {
            Transform trans = Instantiate(smokeTrans) as Transform;
            trans.parent = transform;
            trans.localPosition = new Vector3(0f, 0f, 0f);
            trans.localScale = new Vector3(1f, 1f, 1f);
            // CreateSmokeAni later finds pool members among other children by this name.
            trans.name = "Smoke" + i;
            trans.gameObject.SetActive(false);
        }
    }

    public void CreatMuncherLight() {
        float rotation = 1f;
        float scale = 1f;
        int scaleRan = Random.Range(0, 5);
        int rotationRan = Random.Range(0, 5);
        // A new instance is created on every call; it is not pooled or removed here.
        Transform trans = Instantiate(muncherLightPrefab) as Transform;
        trans.parent = transform;
        trans.localPosition = new Vector3(0.1f, 0.21f, 0.2f);
        trans.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        trans.Rotate(new Vector3(0, 0, 0));
    }

    public void CreateSmokeAni() {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform trans = transform.GetChild(i);

            if (!trans.name.Contains("Smoke"))
            {
                continue;
            }

            trans.localPosition = new Vector3(0f, 0f, 0f);
            trans.localScale = new Vector3(1f, 1f, 1f);

            float valX = Random.Range(-1f, 1f);
            float valY = Random.Range(-1f, 1f);

            Vector2 targetPos = new Vector2(valX, valY);
            // Normalising keeps only the direction, so the distance below alone sets how far a
            // puff goes, between 1.3 and 1.5 units.
            targetPos.Normalize();

            float distance = Random.Range(1.3f, 1.5f);
            targetPos = targetPos * distance;

            MonsterSmokeAni ani = trans.GetComponent<MonsterSmokeAni>();
            ani.InitAni();
            ani.targetPos = new Vector3(targetPos.x, targetPos.y, 0);

            // Passed to MonsterSmokeAni as its travel time in seconds, so each puff reaches its
            // first-phase drift speed from a 0.15 to 0.2 s crossing.
            float speed = Random.Range(0.15f, 0.2f);
            ani.speed = speed;

            trans.gameObject.SetActive(true);
        }
    }
}
