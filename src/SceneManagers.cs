using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneManagers : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Scenes load by build index, so reordering Build Settings changes the target.
    /// </summary>
    public void openHilow(){
        SceneManager.LoadScene(1);
    }

    public void tapCard(){
        SceneManager.LoadScene(2);
    }

}
