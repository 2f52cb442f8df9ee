/*
 * Runs an environment shop screen laid out like the axe screen: arrows cycle environment models,
 * each locked or selectable, paid from the HighScore balance and tracked by the "Env" + index +
 * "Status" preference. Environment 0 is free, so environment i costs envPrices[i - 1]. Browsing
 * also swaps the scene's skybox and ambient colors. selectENV saves the shown index as SelectEnv
 * and loads build scene 1 when that environment is owned or free.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SelectionENV : MonoBehaviour
{
  public Camera cam;
  public GameObject[] arrayENV;
  public int[] envPrices;
  public Text envPriceText;
  public GameObject lockImg;
  public GameObject priceBarImg;
  public GameObject selectBtn;
  public GameObject buy;
  /// <summary>
  /// Shared by browsing, buying and selectENV; Start resets it to 0.
  /// </summary>
  private int index;
  public Text cashtext;
  /// <summary>
  /// skyMat is used only for environment 1, skyDfault for every other index.
  /// </summary>
  public Material skyMat;
  public Material skyDfault;
  public GameObject needMoreCashDialog;
  public GameObject confirmCashDialog;
  public GameObject selectionMenuBtns;
  public GameObject sounds;

  private void Start()
  {
    Time.timeScale = 1f;
    // GetInt defaults to 0 here, so a first run shows " 0".
    this.cashtext.text = " " + PlayerPrefs.GetInt("HighScore", 0);
    this.index = 0;
    this.confirmCashDialog.SetActive(false);
    this.needMoreCashDialog.SetActive(false);
    this.selectionMenuBtns.SetActive(true);
    this.hideAllENV();
    // Start shows environment 0 but leaves RenderSettings untouched until the first arrow press.
    this.arrayENV[this.index].SetActive(true);
    this.lockImg.SetActive(false);
    this.priceBarImg.SetActive(false);
    this.buy.SetActive(false);
    if (PlayerPrefs.GetInt("Sound", 1) == 1)
    {
      this.sounds.SetActive(true);
    }
    else
    {
      this.sounds.SetActive(false);
    }
  }

  private void Awake()
  {
    for (int index = 0; index <= this.arrayENV.Length - 1; ++index)
    {
      if (index == 0)
      {
        PlayerPrefs.GetInt("Env" + (object) index + "Status", 1);
        int num = PlayerPrefs.GetInt("Env" + (object) index + "Status", 1);
      }
      else
      {
        PlayerPrefs.GetInt("Env" + (object) index + "Status", 0);
        int num = PlayerPrefs.GetInt("Axe" + (object) index + "Status", 0);
      }
    }
  }

  public void showNextENV()
  {
    this.playClick();
    ++this.index;
    // Wraps to 0 past the last environment.
    if (this.index > this.arrayENV.Length - 1)
      this.index = 0;
    this.hideAllENV();
    this.arrayENV[this.index].SetActive(true);
    print("Env index in AxeSelection= " + this.index);
    // Lighting depends only on the index: 1 gets skyMat and its own ambient sky, equator and
    // ground colors; every other index restores skyDfault and a second set.
    if (this.index == 1)
    {
      RenderSettings.skybox = this.skyMat;
      RenderSettings.ambientSkyColor = new Color(0.2573529f, 0.2573529f, 0.2573529f);
      RenderSettings.ambientEquatorColor = new Color(0.5441177f, 0.5361159f, 0.5361159f);
      RenderSettings.ambientGroundColor = new Color(0.4338235f, 0.3887692f, 0.3317474f);
    }
    else
    {
      RenderSettings.skybox = this.skyDfault;
      RenderSettings.ambientSkyColor = new Color(0.8308824f, 0.8308824f, 0.8308824f);
      RenderSettings.ambientEquatorColor = new Color(0.8308824f, 0.5647059f, 0.5647059f);
      RenderSettings.ambientGroundColor = new Color(0.7426471f, 0.7023223f, 0.6552768f);
    }
    if (this.index != 0)
    {
      // Unbought environments read status 0 and show their price, e.g. index 3 shows envPrices[2].
      if (PlayerPrefs.GetInt("Env" + (object) this.index + "Status") == 0)
      {
        this.envPriceText.text = string.Empty + (object) this.envPrices[this.index - 1];
        this.lockImg.SetActive(true);
        this.priceBarImg.SetActive(true);
        this.buy.SetActive(true);
        this.selectBtn.SetActive(false);
      }
      else
      {
        this.envPriceText.text = string.Empty;
        this.lockImg.SetActive(false);
        this.priceBarImg.SetActive(false);
        this.buy.SetActive(false);
        this.selectBtn.SetActive(true);
      }
    }
    else
    {
      this.envPriceText.text = string.Empty;
      this.lockImg.SetActive(false);
      this.priceBarImg.SetActive(false);
      this.buy.SetActive(false);
      this.selectBtn.SetActive(true);
    }
  }

  public void showPreviousENV()
  {
    this.playClick();
    --this.index;
    // Wraps from -1 back to the last environment.
    if (this.index < 0)
      this.index = this.arrayENV.Length - 1;
    this.hideAllENV();
    this.arrayENV[this.index].SetActive(true);
    print("Env index in AxeSelection= " + this.index);
    // Same lighting switch as showNextENV, so stepping backward into or out of environment 1
    // changes the sky too.
    if (this.index == 1)
    {
      RenderSettings.skybox = this.skyMat;
      RenderSettings.ambientSkyColor = new Color(0.2573529f, 0.2573529f, 0.2573529f);
      RenderSettings.ambientEquatorColor = new Color(0.5441177f, 0.5361159f, 0.5361159f);
      RenderSettings.ambientGroundColor = new Color(0.4338235f, 0.3887692f, 0.3317474f);
    }
    else
    {
      RenderSettings.skybox = this.skyDfault;
      RenderSettings.ambientSkyColor = new Color(0.8308824f, 0.8308824f, 0.8308824f);
      RenderSettings.ambientEquatorColor = new Color(0.8308824f, 0.5647059f, 0.5647059f);
      RenderSettings.ambientGroundColor = new Color(0.7426471f, 0.7023223f, 0.6552768f);
    }
    if (this.index != 0)
    {
      if (PlayerPrefs.GetInt("Env" + (object) this.index + "Status") == 0)
      {
        this.envPriceText.text = string.Empty + (object) this.envPrices[this.index - 1];
        this.lockImg.SetActive(true);
        this.priceBarImg.SetActive(true);
        this.buy.SetActive(true);
        this.selectBtn.SetActive(false);
      }
      else
      {
        this.envPriceText.text = string.Empty;
        this.lockImg.SetActive(false);
        this.priceBarImg.SetActive(false);
        this.buy.SetActive(false);
        this.selectBtn.SetActive(true);
      }
    }
    else
    {
      this.envPriceText.text = string.Empty;
      this.lockImg.SetActive(false);
      this.priceBarImg.SetActive(false);
      this.buy.SetActive(false);
      this.selectBtn.SetActive(true);
    }
  }

  private void hideAllENV()
  {
    // Hides every model so only the one the caller activates next is visible.
    foreach (GameObject gameObject in this.arrayENV)
      gameObject.SetActive(false);
  }

  public void selectENV()
  {
    Time.timeScale = 1f;
    this.playClick();
    int num = PlayerPrefs.GetInt("HighScore");
    // Saved before the ownership test, so the shown index is stored even when a dialog opens
    // instead.
    PlayerPrefs.SetInt("SelectEnv", this.index);
    print("Selected Env = " + this.index);
    // Locked choices open a dialog: confirm if the balance is at least the price, else
    // need-more-cash; owned or free ones load build index 1 immediately.
    if (this.index != 0 && PlayerPrefs.GetInt("Env" + (object) this.index + "Status") == 0)
    {
      if (num >= this.envPrices[this.index - 1])
      {
        this.confirmCashDialog.SetActive(true);
        this.selectionMenuBtns.SetActive(false);
      }
      else if (num < this.envPrices[this.index - 1])
      {
        this.needMoreCashDialog.SetActive(true);
        this.selectionMenuBtns.SetActive(false);
      }
      else
        return;
    }
    else
      SceneManager.LoadScene(1);
  }

  private void adsCalling()
  {
    print("Ads Calling");
  }

  private void gamePlay()
  {
    // Loads the same build index 1 as selectENV does for owned environments.
    SceneManager.LoadScene(1);
  }

  public void buyBtnClick()
  {
    this.playClick();
    int num = PlayerPrefs.GetInt("HighScore", 0);
    // Compares the balance with the current price; the menu buttons stay visible under the dialog.
    if (num >= this.envPrices[this.index - 1])
      this.confirmCashDialog.SetActive(true);
    else
      this.needMoreCashDialog.SetActive(true);
  }

  public void yesBuyBtnClick()
  {
    this.playClick();
    this.confirmCashDialog.SetActive(false);
    // Status 1 makes browsing and selectENV treat this environment as owned.
    PlayerPrefs.SetInt("Env" + (object) this.index + "Status", 1);
    // Balance drops by the price, e.g. 1000 − 750 = 250, saved right away and shown in cashtext.
    int num = PlayerPrefs.GetInt("HighScore", 0) - this.envPrices[this.index - 1];
    PlayerPrefs.SetInt("HighScore", num);
    PlayerPrefs.Save();
    this.cashtext.text = num.ToString() + (string) (object) string.Empty;
    this.envPriceText.text = string.Empty;
    this.lockImg.SetActive(false);
    this.priceBarImg.SetActive(false);
    this.buy.SetActive(false);
    this.selectBtn.SetActive(true);
    this.selectionMenuBtns.SetActive(true);
  }

  public void freeCashBtnClick()
  {
    this.playClick();
  }

  public void settingBtnClick()
  {
    this.playClick();
  }

  public void closeBtnClick()
  {
    this.playClick();
    // Closes either dialog and restores the menu buttons.
    this.needMoreCashDialog.SetActive(false);
    this.confirmCashDialog.SetActive(false);
    this.selectionMenuBtns.SetActive(true);
  }

  public void backBtnClick()
  {
    Time.timeScale = 1f;
    this.playClick();
    // Unlike the axe screen's back button, this sets a solid clear color instead of the skybox.
    this.cam.clearFlags = CameraClearFlags.Color;
  }

  public void playClick()
  {
    // Click sound only when Sound is 1; the AudioSource is looked up on the Click object at each
    // call.
    if (PlayerPrefs.GetInt("Sound", 1) != 1)
      return;
    GameObject.Find("Click").GetComponent<AudioSource>().Play();
  }
}
