/*
 * Keeps con's visibility in step with the "Chat" PlayerPrefs value. The ShowChat setter saves the
 * value, toggles con and, for 1, asks ServerControl to show chat. Unity runs OnEnable before
 * Start, so a first run with no saved value ends with chat shown.
 */
using UnityEngine;

public class MenuOptions : MonoBehaviour
{
     public dfControl con; 
    bool chatUnsaved;
    public MenuOptions()
    {

    }
    public int ShowChat
    {
        get
        {
            return (con.IsVisible) ? 1 : 0;
        }
        set
        {
            PlayerPrefs.SetInt("Chat", value);
            con.IsVisible = (value == 1) ? true : false;
            if (value == 1)
            {
                ServerControl serverControl = FindObjectOfType(typeof(ServerControl)) as ServerControl;
                serverControl.ShowChat();
            }
            else
            {

            }
        }
    }

    void Start()
    {
        ShowChat = chatUnsaved ? 1 : PlayerPrefs.GetInt("Chat");
    }


    void OnEnable()
    {
        if (PlayerPrefs.HasKey("Chat"))
        {
            ShowChat = PlayerPrefs.GetInt("Chat");
        }
        else
        {
            chatUnsaved = true;
            PlayerPrefs.SetInt("Chat", ShowChat);
        }
    }

    public void ChatActivated(object sender, System.EventArgs args)
    {
        // The list's SelectedIndex is used directly as the value, so index 0 hides chat and index
        // 1 shows it.
        ShowChat = ((DemoListField)sender).SelectedIndex;
    }

    public void Show()
    {
        ShowChat = 1;
    }

    public void Hide()
    {
        ShowChat = 0;
    }
}
