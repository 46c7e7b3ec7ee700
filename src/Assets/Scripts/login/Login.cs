/*
 * Drives the login screen: after a short delay it shows one of two login panels, posts register,
 * guest-register and login forms to an account service, then certifies the returned token with a
 * center service and opens a socket to the game server that service names. Each HTTP call runs as
 * a ClientHttp coroutine that reports to a callback here. Update sends the game login once the
 * socket connects. Once PlayerManager holds a non-failing login result, Update saves the typed
 * credentials and loads the Main scene. The Serializable classes are the JSON shapes that
 * JsonUtility fills from the replies.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Security.Cryptography;
using Assets.Scripts.manager;
using Assets.Scripts.net;
using Assets.Scripts.tool;
using com.obrerio.miner.pbm;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets.Scripts.login
{
    class Login : MonoBehaviour
    {
        /// <summary>
        /// Base address for the game log GET requests sent by registerLog and loginLog.
        /// </summary>
        public static string logPath = "http://203.0.113.10:9527";

        /// <summary>
        /// Selects the server set in Start; this private field is only set here, so case 0 is the
        /// one taken.
        /// </summary>
        private uint netType = 0;
        private string appID = string.Empty;
        private string channelID = string.Empty;
        private string tsdkPath = string.Empty;
        private string centerPath = string.Empty;
        /// <summary>
        /// When false, showLogin opens the second panel and a guest registration logs in straight
        /// away; when true, the plain login panel is shown and guest credentials are only filled
        /// into the fields.
        /// </summary>
        private bool isTest = false;
        private Text resultText;
        /// <summary>
        /// Set when the Main scene load starts, so Update saves the credentials and loads the scene
        /// only once.
        /// </summary>
        private bool isLoad = false;
        private InputField userNameInput;
        private InputField passwordInput;
        /// <summary>
        /// Shown in an OK alert whenever handling an account or center reply throws.
        /// </summary>
        private string serverShutDownStr = "网络异常,请检查网络设置\n有任何问题可以联系我们\nsupport@mail.example";

        /// <summary>
        /// Set when the game login message is sent, so Update sends it only once.
        /// </summary>
        private bool isLogin = false;
        // Use this for initialization
        void Start()
        {
            Tool.isLoading = false;
            // showLogin runs 1.8 seconds later, hiding the loading line and revealing a login
            // panel; the buttons wired below are ready before that.
            Invoke("showLogin", 1.8f);
        // Each case sets the app and channel ids sent with every account request and the base URLs
        // of the account and center services.
        switch (netType)
            {
                case 0:
                    appID = "1";
                    channelID = "1";
                    tsdkPath = "http://203.0.113.10:8080/TSDK";
                    centerPath = "http://203.0.113.11:8081";
                    break;
                case 1:
                    appID = "4";
                    channelID = "18";
                    tsdkPath = "http://sdk.test.example:8080/TSDKTest";
                    centerPath = "http://center.test.example:8081";
                    break;
                case 2:
                    appID = "2";
                    channelID = "2";
                    tsdkPath = "http://192.168.2.200:8080/TSDK";
                    centerPath = "http://192.168.2.23:8081";
                    break;
            }
            resultText = transform.FindChild("Result").gameObject.GetComponent<Text>();
            transform.Find("LoginPlane/ButtonLogin").gameObject.GetComponent<Button>().onClick.AddListener(() =>
            {
                loginHandler();
            });
            transform.Find("LoginPlane/ButtonRegister").gameObject.GetComponent<Button>().onClick.AddListener(() =>
            {
                registerHandler();
                resultText.text = string.Empty;
            });
            transform.Find("LoginPlane/ButtonQuick").gameObject.GetComponent<Button>().onClick.AddListener(() =>
            {
                quickRegisterHandler();
            });
            // Logs in when both fields hold text; otherwise it requests a fresh guest account,
            // whose reply fills the fields and logs in. The fields are looked up further down, but
            // this lambda reads them only when clicked, after Start has finished.
            transform.Find("TapTapLoginPlane/ButtonLogin").GetComponent<Button>().onClick.AddListener(() =>
            {
                if (userNameInput.text != string.Empty && passwordInput.text != string.Empty)
                {
                    loginHandler();
                }
                else
                {
                    quickRegisterHandler();
                }
            });
            userNameInput = transform.Find("LoginPlane/UserName").gameObject.GetComponent<InputField>();
            passwordInput = transform.Find("LoginPlane/Password").gameObject.GetComponent<InputField>();
            // Credentials saved by Update after a successful game login are restored here; with no
            // file the fields start empty.
            if (FileTool.checkFile(Application.persistentDataPath, FileTool.WRITE_READ_CONFIG_NAME))
            {
                userNameInput.text = FileTool.readFileProp(Application.persistentDataPath, FileTool.WRITE_READ_CONFIG_NAME, FileTool.USERNAME);
                passwordInput.text = FileTool.readFileProp(Application.persistentDataPath, FileTool.WRITE_READ_CONFIG_NAME, FileTool.PASSWORD);
            }
            else
            {
                userNameInput.text = string.Empty;
                passwordInput.text = string.Empty;
            }
        }

        /// <summary>
        /// Asks the account service for a guest account; the waiting popup stays up until
        /// quickRegisterResult removes it.
        /// </summary>
        private void quickRegisterHandler()
        {
            Dictionary<string, string> postDic = new Dictionary<string, string>();
            postDic.Add("appID", appID);
            postDic.Add("channelID", channelID);
            StartCoroutine(ClientHttp.getInstance().POST(tsdkPath + "/account/guest", postDic, quickRegisterResult));
            PopupManager.addWindow(PopupWindowName.WAITING_NET, true);
       }

        private void quickRegisterResult(string result)
        {
            Debug.Log(result);
            PopupManager.removeWindow(PopupWindowName.WAITING_NET);
            QuickRegisters qrss = JsonUtility.FromJson<QuickRegisters>(result);
            // On state 1 the guest name and password go into the login fields, which is what
            // Update later saves, and the new account is reported to the game log; any other state
            // is only logged.
            if (qrss.state == 1)
            {
                registerLog(qrss.data.guestName, qrss.data.psw);
                userNameInput.text = qrss.data.guestName;
                passwordInput.text = qrss.data.psw;
                // With isTest set the credentials are only shown, and the player has to press
                // login.
                if (!isTest)
                {
                    login(qrss.data.guestName, qrss.data.psw);
                }
            }
            else
            {
                Debug.Log("快速注册 错误");
            }
        }

        private void loginHandler()
        {
            string userName = userNameInput.text;
            string psw = passwordInput.text;
            login(userName, psw);
        }

        /// <summary>
        /// Swaps to the registration panel and rebinds its two buttons; RemoveAllListeners first
        /// keeps repeated visits from stacking duplicate handlers.
        /// </summary>
        private void registerHandler()
        {
            transform.FindChild("LoginPlane").gameObject.SetActive(false);
            transform.FindChild("RegisterPlane").gameObject.SetActive(true);
            transform.FindChild("RegisterPlane/ButtonRegister").gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
            transform.FindChild("RegisterPlane/ButtonRegister").gameObject.GetComponent<Button>().onClick.AddListener(() =>
            {
                string userName = transform.FindChild("RegisterPlane/UserName").gameObject.GetComponent<InputField>().text;
                string password = transform.FindChild("RegisterPlane/Password").gameObject.GetComponent<InputField>().text;
                string passwordAgain = transform.FindChild("RegisterPlane/PasswordAgain").gameObject.GetComponent<InputField>().text;
                register(userName, password, passwordAgain);
            });
            transform.FindChild("RegisterPlane/ButtonBack").gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
            transform.FindChild("RegisterPlane/ButtonBack").gameObject.GetComponent<Button>().onClick.AddListener(() =>
            {
                transform.FindChild("LoginPlane").gameObject.SetActive(true);
                transform.FindChild("RegisterPlane").gameObject.SetActive(false);
                resultText.text = string.Empty;
            });
        }

        /// <summary>
        /// Checks locally only for an empty name and matching passwords; other problems come back
        /// from the service as state codes that showWarn turns into messages.
        /// </summary>
        private void register(string userName, string password, string passwordAgain)
        {
            if (userName == string.Empty)
            {
                resultText.text = "用户名不能为空";
                return;
            }
            if (password != passwordAgain)
            {
                resultText.text = "两次密码输入不一致";
                return;
            }
            Dictionary<string, string> postDic = new Dictionary<string, string>();
            postDic.Add("appID", appID);
            postDic.Add("channelID", channelID);
            postDic.Add("username", userName);
            postDic.Add("psw", password);
            StartCoroutine(ClientHttp.getInstance().POST(tsdkPath + "/account/register", postDic, registerResult));
        }

        /// <summary>
        /// Sends the password as an MD5 digest rather than as typed, and shows the waiting popup
        /// until loginResult removes it.
        /// </summary>
        private void login(string userName, string password)
        {
            if (userName == string.Empty)
            {
                resultText.text = "用户名不能为空";
                return;
            }
            Debug.Log(userName);
            byte[] bytes = Encoding.Default.GetBytes(password);
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] outBytes = md5.ComputeHash(bytes);
            // BitConverter gives uppercase hex pairs joined by dashes, e.g. bytes 0x0A, 0xFF
            // become "0A-FF"; removing the dashes leaves "0AFF", so the 16-byte digest becomes 32
            // hex characters.
            string outStr = BitConverter.ToString(outBytes);
            outStr = outStr.Replace("-", "");
            Dictionary<string, string> postDic = new Dictionary<string, string>();
            postDic.Add("appID", appID);
            postDic.Add("channelID", channelID);
            postDic.Add("username", userName);
            postDic.Add("psw", outStr);
            StartCoroutine(ClientHttp.getInstance().POST(tsdkPath + "/account/login", postDic, loginResult));
            PopupManager.addWindow(PopupWindowName.WAITING_NET, true);
        }

        private void registerResult(string result)
        {
            Debug.Log(result);
            try
            {
                LoginData lds = JsonUtility.FromJson<LoginData>(result);
                // On success the register panel's fields, read when the reply arrives, are copied
                // into the login fields and the login panel comes back; the player still has to
                // press login.
                if (lds.state == 1)
                {
                    resultText.text = string.Empty;
                    string userName = transform.FindChild("RegisterPlane/UserName").gameObject.GetComponent<InputField>().text;
                    string password = transform.FindChild("RegisterPlane/Password").gameObject.GetComponent<InputField>().text;
                    transform.FindChild("RegisterPlane").gameObject.SetActive(false);
                    transform.FindChild("LoginPlane").gameObject.SetActive(true);
                    userNameInput.text = userName;
                    passwordInput.text = password;
                    registerLog(userName, password);
                }
                else
                {
                    showWarn(lds.state);
                }
            }
            catch
            {
                AlertManager.add(AlertManager.AlertType.OK, serverShutDownStr, "提示", ok);
            }
        }

        /// <summary>
        /// The waiting popup added by login is removed here; on success a new one is added for the
        /// center call, and loginCenterResult removes it.
        /// </summary>
        private void loginResult(string result)
        {
            Debug.Log(result);
            PopupManager.removeWindow(PopupWindowName.WAITING_NET);
           
            try
            {
                // LoginData is read only for state; its data field is a string, so the nested user
                // object is read again through LoginDataS.
                LoginData lds = JsonUtility.FromJson<LoginData>(result);
                if (lds.state == 1)
                {
                    LoginDataS lss = JsonUtility.FromJson<LoginDataS>(result);
                    loginCenter(lss.data.userID.ToString(),lss.data.username, lss.data.token);
                    PopupManager.addWindow(PopupWindowName.WAITING_NET, true);
                    loginLog(lss.data.username, lss.data.token);
                }
                else
                {
                    showWarn(lds.state);
                }
            }
            catch
            {
                AlertManager.add(AlertManager.AlertType.OK, serverShutDownStr, "提示", ok);
            }
            
        }

        /// <summary>
        /// Reports a new account to the game log; most fields are fixed values, and logResult
        /// discards the reply.
        /// </summary>
        private void registerLog(string userName, string psw)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("accountId", userName);
            dic.Add("accountName", userName);
            dic.Add("registerOS", "android");
            dic.Add("registerChannel", "taptap");
            dic.Add("deviceCode", "taptap");
            dic.Add("deviceInfo", "taptap");
            dic.Add("registerType", "taptap");
            dic.Add("ipAddress", "192.168.1.1");
            dic.Add("operator", "taptap");
            // The value from Tool.toGMTTime divided by 1000; "%2b" is the percent-encoded plus
            // sign, so the server reads the zone as GMT+8.
            dic.Add("secondTime", (Tool.toGMTTime(DateTime.Now)/1000).ToString());
            dic.Add("timezone", "GMT%2b8");
            StartCoroutine(ClientHttp.getInstance().GET(logPath+"/gamelog/common/register", dic, logResult));
        }

        /// <summary>
        /// Reports a login to the game log, with the account name used for role id, role name and
        /// account id; the reply is discarded.
        /// </summary>
        private void loginLog(string userName, string token)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("roleUid", userName);
            dic.Add("roleName", userName);
            dic.Add("accountId", userName);
            dic.Add("roleLevel", "1");
            dic.Add("loginOS", "android");
            dic.Add("registerChannel", "taptap");
            dic.Add("ipAddress", "192.168.1.1");
            dic.Add("operator", "taptap");
            dic.Add("serverArea", "1");
            dic.Add("serverName", "1区");
            dic.Add("secondTime", (Tool.toGMTTime(DateTime.Now) / 1000).ToString());
            dic.Add("timezone", "GMT%2b8");
            StartCoroutine(ClientHttp.getInstance().GET(logPath+"/gamelog/common/heroLogin", dic, logResult));
        }

        private void logResult(string result)
        {
        }

        /// <summary>
        /// Codes 4, 5, 7, 8, 9 and 11 each get their own message, 1 clears the text, and any other
        /// code gets a generic retry message.
        /// </summary>
        private void showWarn(int state)
        {
            switch (state)
            {
                case 1:
                    resultText.text = string.Empty;
                    break;
                case 4:
                    resultText.text = "请求被拒绝";
                    break;
                case 5:
                    resultText.text = "用户名密码不正确";
                    break;
                case 7:
                    resultText.text = "请等待";
                    break;
                case 8:
                    resultText.text = "注册时用户名密码格式错误,6-16个字符";
                    break;
                case 9:
                    resultText.text = "用户已存在";
                    break;
                case 11:
                    resultText.text = "登录验证出错";
                    break;
                default:
                    resultText.text = "请重新登录。。";
                    break;
            }
        }

        /// <summary>
        /// Posts the account service's user id and token to the center service; loginCenterResult
        /// parses the reply as LoginDataCenter.
        /// </summary>
        private void loginCenter(string userId, string userName, string token)
        {
            if (userName == string.Empty)
            {
                resultText.text = "用户名不能为空";
                return;
            }
            Dictionary<string, string> postDic = new Dictionary<string, string>();
            postDic.Add("userId", userId);
            postDic.Add("token", token);
            postDic.Add("platform", appID);
            postDic.Add("channel", channelID);
            StartCoroutine(ClientHttp.getInstance().POST(centerPath + "/user/certify", postDic, loginCenterResult));
        }

        private void loginCenterResult(string result)
        {
            Debug.Log(result);
            PopupManager.removeWindow(PopupWindowName.WAITING_NET);
            try
            {
                // The parsed reply is kept in PlayerManager, where loginGame later reads the token
                // and account id. Only code 0 creates the socket; any other code leaves the login
                // screen as it is.
                PlayerManager.getInstance().LoginDataCenter = JsonUtility.FromJson<LoginDataCenter>(result);
                if (PlayerManager.getInstance().LoginDataCenter.code == 0)
                {
                    // Update watches this field and sends the game login once the socket reports
                    // Connected.
                    NetManager.clientSocket = new ClientSocket(PlayerManager.getInstance().LoginDataCenter.data.logicServer.host, PlayerManager.getInstance().LoginDataCenter.data.logicServer.port);
                }
            }
            catch
            {
                AlertManager.add(AlertManager.AlertType.OK, serverShutDownStr, "提示", ok);
            }
            
        }

        /// <summary>
        /// Callback for the network alert's OK button; it only closes the alert.
        /// </summary>
        private void ok()
        {
            AlertManager.remove(AlertManager.AlertType.OK);
        }
        // Update is called once per frame
        void Update()
        {
            // Polls each frame until the socket created by loginCenterResult connects, then sends
            // the game login once.
            if (!isLogin && NetManager.clientSocket != null)
            {
	            if (NetManager.clientSocket.mySocket.Connected)
	            {
	                isLogin = true;
	                loginGame();
	            }
            }
            // PlayerManager.LoginResult is filled outside this class; any result other than
            // FAILURE counts as success here.
            if (PlayerManager.getInstance().LoginResult != null && PlayerManager.getInstance().LoginResult.login_result != Result.FAILURE && !isLoad)
            {
                isLoad = true;
                ArrayList writeArr = new ArrayList();
                // Saved as key:value lines in the config file that Start reads back with
                // readFileProp on the next visit.
                writeArr.Add(FileTool.USERNAME + ":" + userNameInput.text);
                writeArr.Add(FileTool.PASSWORD + ":" + passwordInput.text);
                FileTool.WriteFileSingle(Application.persistentDataPath, FileTool.WRITE_READ_CONFIG_NAME, writeArr);
                StartCoroutine(Tool.loadScene("Main"));
            }
        }

        /// <summary>
        /// Sends the center token and account id over the game socket; it needs LoginDataCenter to
        /// have been stored by loginCenterResult.
        /// </summary>
        private void loginGame()
        {
            ReqLoginMessage loginMsg = new ReqLoginMessage();
            loginMsg.token = PlayerManager.getInstance().LoginDataCenter.data.token;
            loginMsg.user_id = PlayerManager.getInstance().LoginDataCenter.data.accountId;
            NetManager.clientSocket.WriteSend(loginMsg);
        }

        /// <summary>
        /// Stops networking when the app quits while this screen is active.
        /// </summary>
        void OnApplicationQuit()
        {
            Debug.Log("login OnApplicationQuit");
            NetManager.getIntance().stopNet();
        }

        /// <summary>
        /// Called by the Invoke in Start; isTest chooses between the plain login panel and the
        /// second panel, whose button falls back to guest registration.
        /// </summary>
        private void showLogin()
        {
            transform.FindChild("LoadingLine").gameObject.SetActive(false);
            if(isTest)
            {
	            transform.FindChild("LoginPlane").gameObject.SetActive(true);
            }
            else
            {
                transform.FindChild("TapTapLoginPlane").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// JsonUtility maps public fields to JSON keys by name, so these field names must match the
    /// replies; this shape is used only to read state.
    /// </summary>
    [Serializable]
    public class LoginData
    {
        public string des;
        public string data;
        public int state;
    }

    [Serializable]
    public class LoginDataS
    {
        public int state;
        public LoginDataSuccess data;
    }

    [Serializable]
    public class LoginDataSuccess
    {
        public int userID;
        public string username;
        public string token;

    }

    [Serializable]
    public class QuickRegisters
    {
        public int state;
        public QuickRegisterSuccess data;
    }

    [Serializable]
    public class QuickRegisterSuccess
    {
        public string guestName;
        public string psw;
    }

    [Serializable]
    public class LoginDataCenter
    {
        public int code;
        public LoginDataCenterAccount data;
        public string dec;
    }

    [Serializable]
    public class LoginDataCenterAccount
    {
        public ulong accountId;
        public LoginDataCenterAccountIp logicServer;
        public string token;
    }

    [Serializable]
    public class LoginDataCenterAccountIp
    {
        public int port;
        public string host;
    }

    [Serializable]
    public class NoticeResult
    {
        public int code;
        public NoticeResultData data;
        public string dec;
    }

    [Serializable]
    public class NoticeResultData
    {
        public int id;
        public string updateTime;
        public string content;
        public string title;
        public string uri;
    }
}
