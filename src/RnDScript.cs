using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds an image reference and colour fields; Start and Update are empty.
/// </summary>
public class RnDScript : MonoBehaviour
{

    private float timeLeft;


    private Color targetColor;

    [SerializeField]
    private Image TargetObject;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


}
