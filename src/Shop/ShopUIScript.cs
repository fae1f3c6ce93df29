/*
 * Runs the shop screen. It shows the player's stats and item-box count from the shared
 * MissionManagerScript user, buys one of three item boxes through InAppPurchase, and opens boxes.
 * Every server call posts a WWWForm and waits for the reply in a coroutine, then a json* method
 * reads the status code from the body. After a successful open or purchase, userProcess fetches
 * the user again so that createContentView redraws from fresh data. Purchase reports that fail at
 * the network level are queued in failedPurchases and sent again when the dialog is closed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Implementing InAppPurchase.Callback lets store results come back through onSuccessiPhone and
/// onSuccessAndroid.
/// </summary>
public class ShopUIScript : MonoBehaviour, InAppPurchase.Callback {
    public InAppPurchase inAppPurchase;
    public Text statusText;
    public Text currentItemBoxText;
    public GameObject redDot;
    private Text redDotButtonText;
    public GameObject dialog;
    public Text messageText;
    public Button openButton;
    // 전송 실패한 구입 성공 처리 요청 (주소, 내용)
    private List<KeyValuePair<string, WWWForm>> failedPurchases = new List<KeyValuePair<string, WWWForm>>();

    private void Awake() {
        // Caches the Text inside the red dot's Button so createContentView can write the box count
        // directly. redDot must have a Button with a Text child, or this line throws.
        this.redDotButtonText = this.redDot.GetComponent<Button>().GetComponentInChildren<Text>();
    }

    /// <summary>
    /// An idx of 0 on the shared user means nobody is logged in, so the scene switches to
    /// MissionScene instead of requesting user data.
    /// </summary>
    public void onCreate() {
        // 로그인 상태가 아닐 경우
        if (MissionManagerScript.instance.user.idx == 0) {
            // 미션화면으로
            SceneManager.LoadScene("MissionScene");
        } else {
            this.userProcess();
        }

        // Runs after the login check in either branch, and registers this object as the target for
        // purchase results.
        this.inAppPurchase = new InAppPurchase();
        this.inAppPurchase.onCreate(this);
    }

    public void ACashButtonAction() {
        // The three cash buttons only start a store purchase. Any result arrives later through the
        // Callback methods.
        this.inAppPurchase.BuyProductID(InAppPurchase.ID_ITEM_BOX_1);
    }

    public void BCashButtonAction() {
        this.inAppPurchase.BuyProductID(InAppPurchase.ID_ITEM_BOX_2);
    }

    public void CCashButtonAction() {
        this.inAppPurchase.BuyProductID(InAppPurchase.ID_ITEM_BOX_3);
    }

    public void openButtonAction() {
        this.openProcess();
    }

    public void dialogCloseButtonAction() {
        this.dialog.SetActive(false);

        // 전송 실패한 구입 성공 처리 재요청
        KeyValuePair<string, WWWForm>[] purchases = this.failedPurchases.ToArray();
        this.failedPurchases.Clear();
        foreach (KeyValuePair<string, WWWForm> purchase in purchases) {
            // Builds a new WWW from the stored URL and form, and passes the same pair along so
            // another failure can be queued again.
            this.StartCoroutine(this.waitForPurchaseProcess(new WWW(purchase.Key, purchase.Value), purchase.Key, purchase.Value));
        }
    }

    public void missionButtonAction() {
        SceneManager.LoadScene("MissionScene");
    }

    public void upgradeButtonAction() {
        SceneManager.LoadScene("UpgradeScene");
    }

    public void shopButtonAction() {
        SceneManager.LoadScene("ShopScene");
    }

    public void rankButtonAction() {
        SceneManager.LoadScene("RankScene");
    }

    /// <summary>
    /// Reads only the shared user object and makes no request. Callers must refresh
    /// MissionManagerScript.instance.user first, as jsonUserProcess does.
    /// </summary>
    private void createContentView() {
        // 플레이어 정보 표시
        this.statusText.text = "ID : " + MissionManagerScript.instance.user.displayName + " Cash : " + MissionManagerScript.instance.user.cash + "\nBooster : " + MissionManagerScript.instance.user.booster + " Medal : " + MissionManagerScript.instance.user.medal;

        this.currentItemBoxText.text = "Current Item Box : " + MissionManagerScript.instance.user.itemBox;

        // 아이템 박스 개수에 따라 표시부분 설정
        if (MissionManagerScript.instance.user.itemBox > 0) {
            this.redDot.SetActive(true);

            this.redDotButtonText.text = "" + MissionManagerScript.instance.user.itemBox;

            this.openButton.interactable = true;
        } else {
            this.redDot.SetActive(false);

            this.openButton.interactable = false;
        }
    }

    /// <summary>
    /// The reply is handled in a coroutine one or more frames later, so the view has not changed
    /// when this returns.
    /// </summary>
    private void userProcess() {
        // 플레이어 정보 요청
        string url = "http://www.game-server.example/api/apiUser";
        WWWForm form = new WWWForm();
        form.AddField("idx", MissionManagerScript.instance.user.idx);

        WWW www = new WWW(url, form);

        this.StartCoroutine(this.waitForUserProcess(www));
    }

    private IEnumerator waitForUserProcess(WWW www) {
        // Yielding a WWW suspends the coroutine until the request finishes.
        yield return www;

        if (www.error == null) {
            // 받은 정보 디코딩 하여 처리
            this.jsonUserProcess(www.text);
        } else {
            // Transport errors are only logged, and the screen keeps its previous values.
            Debug.Log("waitForUserProcess = " + www.error);
        }
    }

    private void jsonUserProcess(string json) {
        ApiUser apiUser = JsonUtility.FromJson<ApiUser>(json);

        if (apiUser.status.code == 200) {
            // 성공시 공용변수에 정보 저장 후 화면 갱신
            MissionManagerScript.instance.user = apiUser.user;

            this.createContentView();
        } else {
            Debug.Log("jsonUserProcess = " + json);
        }
    }

    /// <summary>
    /// The box count is not lowered locally. On success it is reloaded through userProcess.
    /// </summary>
    private void openProcess() {
        // 아이템 박스 열기 요청
        string url = "http://www.game-server.example/api/apiItemBox";
        WWWForm form = new WWWForm();
        form.AddField("idx", MissionManagerScript.instance.user.idx);

        WWW www = new WWW(url, form);

        this.StartCoroutine(this.waitForOpenProcess(www));
    }

    private IEnumerator waitForOpenProcess(WWW www) {
        yield return www;

        if (www.error == null) {
            // 받은 정보 디코딩 하여 처리
            this.jsonOpenProcess(www.text);
        } else {
            Debug.Log("waitForOpenProcess = " + www.error);
        }
    }

    private void jsonOpenProcess(string json) {
        ApiDefault apiDefault = JsonUtility.FromJson<ApiDefault>(json);

        // The dialog opens with the server's message before the refreshed user data arrives.
        if (apiDefault.status.code == 200) {
            // 성공시 화면 갱신
            this.userProcess();

            // 처리 결과에 따라 다른 문구 화면에 표시
            this.messageText.text = apiDefault.status.message;

            // 처리 결과 표시
            this.dialog.SetActive(true);
        } else {
            Debug.Log("jsonOpenProcess = " + json);
        }
    }

    // 구입 성공시 호출 #1 - IOS
    private void purchaseProcessiPhone(int type, string receipt) {
        // 상품 구입 성공 처리 요청
        string url = "http://www.game-server.example/api/apiPurchaseiPhone";
        // type is the box number 1 to 3 chosen by onSuccessiPhone, and the receipt is posted
        // unchanged.
        WWWForm form = new WWWForm();
        form.AddField("userIdx", MissionManagerScript.instance.user.idx);
        form.AddField("purchaseType", type);
        form.AddField("receipt", receipt);

        WWW www = new WWW(url, form);

        // url and form are handed on so that a network failure can resend the identical request
        // later.
        this.StartCoroutine(this.waitForPurchaseProcess(www, url, form));
    }

    // 구입 성공시 호출 #2 - Android
    private void purchaseProcessAndroid(int type, string packageName, string purchaseToken, string productId) {
        // 상품 구입 성공 처리 요청
        string url = "http://www.game-server.example/api/apiPurchaseAndroid";
        // Android posts the package name, purchase token and product ID instead of a receipt.
        WWWForm form = new WWWForm();
        form.AddField("userIdx", MissionManagerScript.instance.user.idx);
        form.AddField("purchaseType", type);
        form.AddField("packageName", packageName);
        form.AddField("purchaseToken", purchaseToken);
        form.AddField("productId", productId);

        WWW www = new WWW(url, form);

        this.StartCoroutine(this.waitForPurchaseProcess(www, url, form));
    }

    /// <summary>
    /// Shared by both platforms and by the retries in dialogCloseButtonAction.
    /// </summary>
    private IEnumerator waitForPurchaseProcess(WWW www, string url, WWWForm form) {
        yield return www;

        // Only transport errors are queued for retry. A reply that arrives with a non-200 status
        // is shown in the dialog and is not retried.
        if (www.error == null) {
            // 받은 정보 디코딩 하여 처리
            this.jsonPurchaseProcess(www.text);
        } else {
            Debug.Log("waitForPurchaseProcess = " + www.error);

            // 네트워크 오류시 안내 후 닫기 버튼으로 재요청
            this.failedPurchases.Add(new KeyValuePair<string, WWWForm>(url, form));

            this.messageText.text = "Network Error\n\nClose to send your purchase again";

            this.dialog.SetActive(true);
        }
    }

    private void jsonPurchaseProcess(string json) {
        ApiDefault apiDefault = JsonUtility.FromJson<ApiDefault>(json);

        // Success refreshes the user so the new box count appears.
        if (apiDefault.status.code == 200) {
            // 성공시 화면 갱신
            this.userProcess();
        } else {
            Debug.Log("jsonPurchaseProcess = " + json);

            // 실패시 처리 결과 표시
            this.messageText.text = apiDefault.status.message;

            this.dialog.SetActive(true);
        }
    }

    // 구입 성공시 호출 #1 - IOS
    public void onSuccessiPhone(string receipt, string productId) {
        // Three separate checks map the product ID to type 1, 2 or 3. A product ID that matches
        // none of the constants sends nothing.
        if (string.Equals(productId, InAppPurchase.ID_ITEM_BOX_1)) {
            Debug.Log("onSuccessiPhone ID_ITEM_BOX_1");

            this.purchaseProcessiPhone(1, receipt);
        }

        if (string.Equals(productId, InAppPurchase.ID_ITEM_BOX_2)) {
            Debug.Log("onSuccessiPhone ID_ITEM_BOX_2");

            this.purchaseProcessiPhone(2, receipt);
        }

        if (string.Equals(productId, InAppPurchase.ID_ITEM_BOX_3)) {
            Debug.Log("onSuccessiPhone ID_ITEM_BOX_3");

            this.purchaseProcessiPhone(3, receipt);
        }
    }

    // 구입 성공시 호출 #2 - Android
    public void onSuccessAndroid(string packageName, string purchaseToken, string productId) {
        // Same mapping as the iPhone callback, and productId is also forwarded to the server.
        if (string.Equals(productId, InAppPurchase.ID_ITEM_BOX_1)) {
            Debug.Log("onSuccessAndroid ID_ITEM_BOX_1");

            this.purchaseProcessAndroid(1, packageName, purchaseToken, productId);
        }

        if (string.Equals(productId, InAppPurchase.ID_ITEM_BOX_2)) {
            Debug.Log("onSuccessAndroid ID_ITEM_BOX_2");

            this.purchaseProcessAndroid(2, packageName, purchaseToken, productId);
        }

        if (string.Equals(productId, InAppPurchase.ID_ITEM_BOX_3)) {
            Debug.Log("onSuccessAndroid ID_ITEM_BOX_3");

            this.purchaseProcessAndroid(3, packageName, purchaseToken, productId);
        }
    }
}
