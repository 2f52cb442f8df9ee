/*
 * Runs an axe shop screen where arrows cycle through axe models, each shown as selectable or
 * locked with a price. The cash balance is the HighScore preference, and ownership is the "Axe" +
 * index + "Status" preference, with 0 meaning locked and 1 owned. Axe 0 is always treated as
 * unlocked, so prices sit one slot behind: axe i costs axePrices[i - 1]. Buying goes through a
 * confirm or need-more-cash dialog, and yesBuyBtnClick deducts the price, marks the axe owned and
 * saves.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SelectionAxe : MonoBehaviour
{
  public Camera cam;
  public GameObject[] arrayAxe;
  public int[] axePrices;
  public Text axePriceText;
  public GameObject lockImg;
  public GameObject priceBarImg;
  public GameObject selectBtn;
  public GameObject buy;
  /// <summary>
  /// Index of the axe on screen; selectAxe also saves it as SelectAxe.
  /// </summary>
  private int index;
  public Text cashtext;
  public GameObject needMoreCashDialog;
  public GameObject confirmCashDialog;
  public GameObject selectionMenuBtns;
  public GameObject sounds;

  private void Start()
  {
    Time.timeScale = 1f;
    this.cashtext.text = " " + PlayerPrefs.GetInt("HighScore");
    this.index = 0;
    this.confirmCashDialog.SetActive(false);
    this.needMoreCashDialog.SetActive(false);
    this.selectionMenuBtns.SetActive(true);
    this.hideAllAxe();
    // Start always opens on axe 0, which has no price, so the lock, price bar and buy button start
    // hidden.
    this.arrayAxe[this.index].SetActive(true);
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
    for (int index = 0; index <= this.arrayAxe.Length - 1; ++index)
    {
      if (index == 0)
      {
        PlayerPrefs.GetInt("Axe" + (object) index + "Status", 1);
        int num = PlayerPrefs.GetInt("Axe" + (object) index + "Status", 1);
      }
      else
      {
        PlayerPrefs.GetInt("Axe" + (object) index + "Status", 0);
        int num = PlayerPrefs.GetInt("Axe" + (object) index + "Status", 0);
      }
    }
  }

  public void showNextAxe()
  {
    this.playClick();
    ++this.index;
    // Wraps past the last axe back to 0, e.g. with 4 axes index 3 goes to 0.
    if (this.index > this.arrayAxe.Length - 1)
      this.index = 0;
    this.hideAllAxe();
    this.arrayAxe[this.index].SetActive(true);
    print("Axe index in AxeSelection= " + this.index);
    // Axe 0 skips the status lookup and always shows as selectable.
    if (this.index != 0)
    {
      // A missing status key reads as 0, so an axe never bought shows locked; e.g. index 2 shows
      // axePrices[1].
      if (PlayerPrefs.GetInt("Axe" + (object) this.index + "Status") == 0)
      {
        this.axePriceText.text = string.Empty + (object) this.axePrices[this.index - 1];
        this.lockImg.SetActive(true);
        this.priceBarImg.SetActive(true);
        this.buy.SetActive(true);
        this.selectBtn.SetActive(false);
      }
      else
      {
        this.axePriceText.text = string.Empty;
        this.lockImg.SetActive(false);
        this.priceBarImg.SetActive(false);
        this.buy.SetActive(false);
        this.selectBtn.SetActive(true);
      }
    }
    else
    {
      this.axePriceText.text = string.Empty;
      this.lockImg.SetActive(false);
      this.priceBarImg.SetActive(false);
      this.buy.SetActive(false);
      this.selectBtn.SetActive(true);
    }
  }

  public void showPreviousAxe()
  {
    this.playClick();
    --this.index;
    // Wraps from -1 back to the last axe.
    if (this.index < 0)
      this.index = this.arrayAxe.Length - 1;
    this.hideAllAxe();
    this.arrayAxe[this.index].SetActive(true);
    print("Axe index in AxeSelection= " + this.index);
    if (this.index != 0)
    {
      int num = PlayerPrefs.GetInt("Axe" + (object) this.index + "Status");
      print((object) ("status =" + (object) num));
      if (num == 0)
      {
        this.axePriceText.text = string.Empty + (object) this.axePrices[this.index - 1];
        this.lockImg.SetActive(true);
        this.priceBarImg.SetActive(true);
        this.buy.SetActive(true);
        this.selectBtn.SetActive(false);
      }
      else
      {
        this.axePriceText.text = string.Empty;
        this.lockImg.SetActive(false);
        this.priceBarImg.SetActive(false);
        this.buy.SetActive(false);
        this.selectBtn.SetActive(true);
      }
    }
    else
    {
      this.axePriceText.text = string.Empty;
      this.lockImg.SetActive(false);
      this.priceBarImg.SetActive(false);
      this.buy.SetActive(false);
      this.selectBtn.SetActive(true);
    }
  }

  private void hideAllAxe()
  {
    // Every model is hidden before one is shown, so only the current axe stays visible.
    foreach (GameObject gameObject in this.arrayAxe)
      gameObject.SetActive(false);
  }

  public void selectAxe()
  {
    // Time scale 1 lets the Invoke delays below elapse, since Invoke counts scaled time.
    Time.timeScale = 1f;
    this.playClick();
    int num = PlayerPrefs.GetInt("HighScore");
    // The shown index is saved before the ownership check, so a locked axe's index is stored even
    // when only a dialog opens.
    PlayerPrefs.SetInt("SelectAxe", this.index);
    // Locked axes open a dialog with the menu buttons hidden: confirm when cash covers the price
    // (an equal amount counts), otherwise need-more-cash.
    if (this.index != 0 && PlayerPrefs.GetInt("Axe" + (object) this.index + "Status") == 0)
    {
      if (num >= this.axePrices[this.index - 1])
      {
        this.confirmCashDialog.SetActive(true);
        this.selectionMenuBtns.SetActive(false);
      }
      else if (num < this.axePrices[this.index - 1])
      {
        this.cam.clearFlags = CameraClearFlags.Color;
        this.needMoreCashDialog.SetActive(true);
        this.selectionMenuBtns.SetActive(false);
      }
      else
        return;
    }
    else
    {
      // Owned or free axes return the camera to the skybox and schedule two calls after 1 and 1.5
      // seconds.
      this.cam.clearFlags = CameraClearFlags.Skybox;
      this.Invoke("adsCalling", 1f);
      this.Invoke("envSelectionCalling", 1.5f);
    }
  }

  private void adsCalling()
  {
    print("Ads Calling");
  }

  private void envSelectionCalling()
  {
  }

  public void buyBtnClick()
  {
    this.playClick();
    this.cam.clearFlags = CameraClearFlags.Color;
    int num = PlayerPrefs.GetInt("HighScore");
    // Same price test as selectAxe, but selectionMenuBtns is left as it is.
    if (num >= this.axePrices[this.index - 1])
      this.confirmCashDialog.SetActive(true);
    else
      this.needMoreCashDialog.SetActive(true);
  }

  public void yesBuyBtnClick()
  {
    this.playClick();
    this.confirmCashDialog.SetActive(false);
    PlayerPrefs.SetInt("Axe" + (object) this.index + "Status", 1);
    // Deducts from the stored balance, e.g. 500 cash and a 300 price leave 200; Save writes it out
    // at once instead of waiting for exit.
    int num = PlayerPrefs.GetInt("HighScore", 0) - this.axePrices[this.index - 1];
    PlayerPrefs.SetInt("HighScore", num);
    PlayerPrefs.Save();
    this.cashtext.text = num.ToString() + (string) (object) string.Empty;
    this.axePriceText.text = string.Empty;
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
    // Closes both dialogs and brings the menu buttons back, whichever dialog was open.
    this.needMoreCashDialog.SetActive(false);
    this.confirmCashDialog.SetActive(false);
    this.selectionMenuBtns.SetActive(true);
  }

  public void backBtnClick()
  {
    Time.timeScale = 1f;
    this.playClick();
    this.cam.clearFlags = CameraClearFlags.Skybox;
  }

  public void playClick()
  {
    // Plays only when Sound is 1, its default; the source is found by the object name Click on
    // each call.
    if (PlayerPrefs.GetInt("Sound", 1) != 1)
      return;
    GameObject.Find("Click").GetComponent<AudioSource>().Play();
  }
}
