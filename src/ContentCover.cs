/*
 * Fills a content cover screen with an image, title, description and summary link for the map
 * entry that was tapped. Start takes the name of the surviving MapButton object as the content key
 * and destroys that object. It then reads the entry from a JSON asset chosen by the manager's
 * scenario. The Summary button is disabled when the entry's uri is empty, and LoadSummary opens
 * that uri.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using LitJson;

public class ContentCover : MonoBehaviour
{
    public Image image;
    public Text title;
    public Text description;
    string contentId;   // Defines which cover to construct

    string uri;

    public string ContentId
    {
        get { return this.contentId; }
    }

    // Use this for initialization
    void Start()
    {
        print(Save.instance.Progress);
        // The tapped MapButton was carried across the scene load by DontDestroyOnLoad, so its name
        // is read here before the object is destroyed.
        this.contentId = FindObjectOfType<MapButton>().name;

        Destroy(GameObject.Find(this.contentId));

        JsonData ExerciseData = JsonMapper.ToObject(Resources.Load<TextAsset>("Database/Content Covers/" +
            ((ExercisesManager)BaseManager.instance).scenario).text);

        if (this.contentId == "Test IV")
        {
            image.sprite = Resources.LoadAll<Sprite>("Material")[16];
        }
        else if (this.contentId.Contains("Challenge"))
        {
            image.sprite = Resources.LoadAll<Sprite>("Material")[15];
        }
        else if (this.contentId.Contains("Test"))
        {
            image.sprite = Resources.LoadAll<Sprite>("Material")[17];
        }
        else
        {
            // Numeric ids double as sprite indexes, so id "3" shows the Material sprite at index
            // 3; a non-numeric id not matched above makes int.Parse throw.
            image.sprite = Resources.LoadAll<Sprite>("Material")[int.Parse(this.contentId)];
        }

        print(((ExercisesManager)BaseManager.instance).scenario + this.contentId);
        
        title.text = ExerciseData["Covers"][this.contentId]["title"].ToString();
        description.text = ExerciseData["Covers"][this.contentId]["description"].ToString();

        uri = ExerciseData["Covers"][this.contentId]["uri"].ToString();

        if (uri == string.Empty)
            GameObject.Find("Summary").GetComponent<Button>().interactable = false;
    }

    public void LoadSummary()
    {
        Application.OpenURL(uri);
    }
}
