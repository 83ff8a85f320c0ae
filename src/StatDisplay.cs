/*
 * Holds HUD state: a health value, the radar target used as the player, a pool of reusable
 * progress bars and a chat box. Chat text is sent by RPC to all peers and escaped before it is
 * shown.
 */
using UnityEngine;

public class StatDisplay : MonoBehaviour
{
   public dfPanel[] panels;
   public dfTouchJoystick joystick;
   public RadarMain radarMain;
   public GameObject[] bars;
    public dfRichTextLabel textLabel;
   private Camera mainCamera;
   private int maxHealth = 100;
   private int myHealth = 100;

   public int MaxHealth
   {
      get { return maxHealth; }
   }

   public int Health
   {
      get { return myHealth; }
      // Clamps to the range 0 to maxHealth, so 130 stores 100 and -5 stores 0.
      set { myHealth = Mathf.Max(0, Mathf.Min(maxHealth, value)); }
   }

   public GameObject Player
   {
      get { return radarMain.target; }
      set { radarMain.target = value; }
   }

   public Camera MainCamera
   {
      get { return mainCamera; }
      set { mainCamera = value; }
   }

   /// <summary>
   /// Hands out the first inactive bar, points it at the target and links it to the target's
   /// HealthAndDamage. Returns null when every bar is in use.
   /// </summary>
   public GameObject EnableProgresBar(GameObject target)
   {
      foreach (var element in bars)
      {
         if (!element.activeSelf)
         {
            FollowObject follow = element.transform.GetComponent<FollowObject>();
            if (follow != null)
            {
               follow.mainCamera = MainCamera;
               follow.attach = target;
            }
            var healthAndDamage = target.GetComponent<HealthAndDamage>();
            if (healthAndDamage != null)
            {
               healthAndDamage.ProgressBar = element.GetComponent<dfProgressBar>();
            }
            element.SetActive(true);
            return element;
         }
      }
      return null;
   }

   public string MessageBox
   {
      get { return textLabel.Text; }
      // Setting appends a line rather than replacing the text, while the getter returns the whole
      // log.
      set 
      { 
         textLabel.Text += (value + "<br>");
         textLabel.ScrollToBottom();
      }
   }

   public void SendMessageToEveryone(string message)
   {
      message = Player.name + ": " + message;

      // RPCMode.All also runs SendMessage on the sender, so the local box shows the line too.
      networkView.RPC("SendMessage", RPCMode.All, new object[]{ message});
   }

   [RPC]
   public void SendMessage(string message)
   {
      MessageBox = EscapeMarkup(message);
   }

   private static string EscapeMarkup(string text)
   {
      if (string.IsNullOrEmpty(text))
         return text;
      // Replaces "&" first so the entities added after it are not escaped twice, for example "a<b"
      // becomes "a&lt;b".
      return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
   }
}
