using UnityEngine;

public class Looker : MonoBehaviour
{
    public Transform[] nestPlaces;

    private GameObject[] pp;
    // Use this for initialization
    void Start()
    {
        // The tag list is taken only once at start, so nest places created later are never looked
        // at.
        pp = GameObject.FindGameObjectsWithTag("nestPlace");
        nestPlaces = new Transform[pp.Length];

        for (int i = 0; i < pp.Length; i++)
        {
            nestPlaces[i] = pp[i].transform;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // This starts with a huge distance so the first active nest always wins. The object faces
        // the nearest active nest, and keeps its last facing when none is active.
        float d = 1e12f;
        foreach (GameObject gl in pp)
        {
            if (gl != null && gl.activeInHierarchy)
            {
                Vector3 v = Player.Instance.transform.position - gl.transform.position;
                if (v.magnitude < d)
                {
                    d = (Player.Instance.transform.position - gl.transform.position).magnitude;
                    transform.LookAt(gl.transform);
                }
            }
        }
    }
}
