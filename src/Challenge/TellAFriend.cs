using UnityEngine;

using AlvoDor;

namespace Challenge
{
	public class TellAFriend : MonoBehaviour
	{
	    #region Constructors (None)
		
		#endregion
	
	
		#region Properties
		
	    public tk2dUIItem eMailTrigger;
	    public tk2dTextMesh eMailTM;
	    public tk2dUIItem messageTrigger;
	    public tk2dTextMesh messageTM;
	    public tk2dUIItem btnChallenge;
	
	    public tk2dSlicedSprite eMailBg;
	
	    private string inpEMail; 
	    private string inpMessage;
	    private string eMailDefault = "EMail";
	    private string messageDefault = "Balance, skill, fun - I just played Seasons of Life! How quickly can you master the different levels? Play for free now.";
	    
	    private TouchScreenKeyboard keyboard;
	    private InputCategory inputCat;
	
	    private static string MAIL_SUBJECT_KEY = "TAF_MAIL_SUBJECT";
	    private static string MAIL_BODY_KEY = "TAF_MAIL_BODY";
	    private static string CHALLENGE_LINK = "http://studio.example/games/seasons-of-life/challenge/?level={0}&draws={1}";

	    #endregion
		
		#region Methods

	    private void OnEnable()
	    {
	        eMailTrigger.OnClickUIItem += OpenKeyboard;
	        messageTrigger.OnClickUIItem += OpenKeyboard;
	        btnChallenge.OnClickUIItem += ChallengeFriend;
	    }
	
	    private void OnDisable()
	    {
		    eMailTrigger.OnClickUIItem -= OpenKeyboard;
	        messageTrigger.OnClickUIItem -= OpenKeyboard;   
	        btnChallenge.OnClickUIItem -= ChallengeFriend;
	    }
	
	    private void Awake()
	    {
            #if UNITY_ANDROID
	        this.eMailDefault = EtceteraAndroid.getLocalizedString("EMAIL_MAIL", this.eMailDefault);		
	        this.messageDefault = EtceteraAndroid.getLocalizedString("EMAIL_MESSAGE", this.messageDefault);		
            #endif
			
	        this.eMailTM.text = eMailDefault;
			eMailTM.Commit();
	        this.messageTM.text = messageDefault;
			messageTM.Commit();
			
	        this.eMailBg = this.eMailTrigger.GetComponentInChildren<tk2dSlicedSprite>();
			
	        this.inpEMail = string.Empty;
	        this.inpMessage = this.messageDefault;
	
	        inputCat = InputCategory.Idle;
		}
	
	    private void Update()
	    {
	        if (this.keyboard != null)
	        {   
	            if (this.keyboard.done)
	            {
	                switch (this.inputCat)
	                {
	                    case InputCategory.EMail: 
	                        this.eMailTM.text = this.inpEMail;
							eMailTM.Commit();
	                        break;
	                    case InputCategory.Message:
	                        this.messageTM.text = this.inpMessage;
							messageTM.Commit();
	                        break;
	                }
	
	                this.inputCat = InputCategory.Idle;
	                this.keyboard = null;
	            }
	            else if (this.keyboard.active)
	            {
	                switch (this.inputCat)
	                {
	                    case InputCategory.EMail:
	                        this.inpEMail = this.keyboard.text;
	                        this.eMailTM.text = this.inpEMail;
							eMailTM.Commit();
	                        break;
	                    case InputCategory.Message: 
	                        this.inpMessage = this.keyboard.text;
	                        this.messageTM.text = this.inpMessage;
							messageTM.Commit();
	                        break;
	                }
	            }
	        }
	    }
	
	    private void AwaitKeyboardInput(string uiItemName)
	    {
	        if (uiItemName.Contains("E-MailBar"))
	        {   
	            inputCat = InputCategory.EMail;
	            this.keyboard = TouchScreenKeyboard.Open(inpEMail, TouchScreenKeyboardType.EmailAddress, false, false, false, true, eMailDefault);
	        }
	        else
	        {
	            inputCat = InputCategory.Message;
	            this.keyboard = TouchScreenKeyboard.Open(inpMessage, TouchScreenKeyboardType.Default , false, false, false, true, messageDefault);
	        }
	    }
		
	    private void OpenKeyboard(tk2dUIItem uiItem)
	    {
	        if (uiItem.name.Contains("E-MailBar"))
	        {
	            eMailBg.color = new Color(1,1,1);
	        }
			
	        this.AwaitKeyboardInput(uiItem.name);
	    }
	
	    private void ChallengeFriend(tk2dUIItem uiItem)
	    {
	        if (FHUtility.IsValidEmail(this.inpEMail) == true) 
	        {
                string level = Application.loadedLevelName.Replace("Level_", string.Empty);
                ChallengeManager cManager = GameObject.Find("ChallengeManager").transform.GetComponent<ChallengeManager>();
				
                int draws = cManager.Draws;
	
	            if (this.inpMessage.Trim() == string.Empty) { this.inpMessage = this.messageDefault; }
                string subject = string.Empty;    
	
                #if UNITY_ANDROID
                subject = EtceteraAndroid.getLocalizedString(MAIL_SUBJECT_KEY, "Your friend is challenging you!");
                subject = WWW.EscapeURL(subject).Replace("+","%20");					
	
                string body = WWW.EscapeURL(this.inpMessage + "\n\n" + string.Format(CHALLENGE_LINK, level, draws)).Replace("+","%20");
				
                Debug.Log("calling Application.Open to "+ string.Format("mailto:{0}?subject={1}&body={2}", inpEMail, subject, body));
                Application.OpenURL(string.Format("mailto:{0}?subject={1}&body={2}", inpEMail, subject, body));
				
                #elif UNITY_IPHONE
				
                subject = "Your friend is challenging you!";
                string message = this.inpMessage + "\n\n";
                message += string.Format(CHALLENGE_LINK, level, draws).Replace("+","%20");
				
                Debug.Log(string.Format("mailto:{0}?subject={1}&body={2}", inpEMail, WWW.EscapeURL(subject), WWW.EscapeURL(message)));
                Application.OpenURL(string.Format("mailto:{0}?subject={1}&body={2}", inpEMail, WWW.EscapeURL(subject), WWW.EscapeURL(message)));
                #endif
	        }
	        else
	        {
	            this.eMailBg.color = new Color(1, 0, 0);
	        }
	    }
		
	    #endregion
	    
	    private enum InputCategory : int
	    {
	        Idle = 0,
	        EMail = 1, 
	        Message = 2
	    }
	}
}
