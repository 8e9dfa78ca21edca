/*
 * Spawns and runs one pooled defender figure. Play loads the character model for an index, turns
 * it to face the shot and hooks up the model's collision callback. Reset reads the game's fever
 * state and makes the body a trigger during fever. Outside fever the defender jumps when something
 * enters its trigger; during fever, a ball within 6.5 units knocks it down once. Update keeps the
 * shadow under the body.
 */
using UnityEngine;
using System.Collections;

public class SoccerDefender : MonoBehaviour
{
    public Transform shadow;
    public ParticleSystem ptcsCrash;

    private int m_characterIndex = -1;
    private GameObject m_characterObject;

    private Transform mesh;
    private Animation defenderAnimation;
    private SoccerSportItemMode sportItemMode;

    private bool isFever;
    private Vector3 m_shadowPosition;

    void Awake()
    {
        // The shadow keeps its starting height; Update moves only its x and z.
        m_shadowPosition = shadow.position;
    }

    void Update()
    {
        m_shadowPosition.x = mesh.position.x;
        m_shadowPosition.z = mesh.position.z;
        shadow.position = m_shadowPosition;
    }

    public void Play(Vector3 _pos, Quaternion _rot, int _index)
    {
        GetCharacter(_index);

        transform.position = _pos;
        // Turned 180 degrees so the defender faces the shot.
        transform.rotation = _rot * Quaternion.Euler(0f, 180f, 0f);
        // FeverCollision is added to the item's callback only if it is not already there.
        if (sportItemMode.Collision != new System.Action(FeverCollision))
        {
            sportItemMode.Collision = FeverCollision;
        }
        Reset();

        StartCoroutine(CoStop());
    }

    private IEnumerator CoStop()
    {
        // Plays the "dowm" clip for a single frame and then stops it.
        defenderAnimation.Play("dowm");
        yield return null;
        defenderAnimation.Stop("dowm");
    }

    public void Reset()
    {
        isFever = SoccerGameSystem.Instance.IsMaxFever;
        sportItemMode.GetComponent<Collider>().isTrigger = isFever;
    }

    public void Stop()
    {
        gameObject.Recycle();
    }

    void FeverCollision()
    {
        // Clearing the flag means the fever knock-down happens only once per Reset.
        isFever = false;
        if (!defenderAnimation.IsPlaying("dowm"))
        {
            defenderAnimation.Stop("dowm");
            defenderAnimation.Play("dowm");
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (isFever)
        {
            return;
        }

        defenderAnimation.Stop("jump");
        defenderAnimation.Play("jump");
    }

    void OnTriggerStay(Collider other)
    {
        if (!isFever)
        {
            return;
        }

        if (other.tag == "ball")
        {
            if ((other.transform.position - transform.position).magnitude < 6.5f)
            {
                FeverCollision();
            }
        }
    }

    private void GetCharacter(int _index)
    {
        // The same index keeps the model already loaded.
        if (m_characterIndex == _index)
        {
            return;
        }

        m_characterIndex = _index;

        if (m_characterObject != null)
        {
            Destroy(m_characterObject);
        }

        GameObject go = AssetBundleManager.Instance.GetCharacter("Football", "Defender" + m_characterIndex.ToString());
        m_characterObject = (GameObject) Instantiate(go);

        //마스터Obj소속으로 묶는다.
        m_characterObject.transform.parent = this.transform;

        //모든 트랜스폼을 초기화 시킨다.
        m_characterObject.transform.localPosition = Vector3.zero;
        m_characterObject.transform.localRotation = Quaternion.identity;
        m_characterObject.transform.localScale = Vector3.one;

        defenderAnimation = m_characterObject.GetComponent<Animation>();
        sportItemMode = m_characterObject.GetComponentInChildren<SoccerSportItemMode>();
        mesh = sportItemMode.transform; 
        sportItemMode.Init(ptcsCrash);
    }
}
