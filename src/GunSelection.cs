/*
 * Weapon selection screen that shows one gun at a time and either equips it or sells it for coins
 * stored in PlayerPrefs. Start loads which of the five items are unlocked, picks the index to show
 * (the item chosen before a store visit, otherwise the equipped one) and draws it with
 * _Selected_Item_Status. Left and right move the index. The main button's label decides between
 * equipping, which saves CurrentItem and loads the next scene, and opening a confirm or
 * not-enough-coins notification. The notification's true button either buys the item, deducting
 * its price and unlocking it, or goes to the store.
 */
using UnityEngine.SceneManagement;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


public class GunSelection : MonoBehaviour
{
    private enum UserInterfacePanal
    {
        Main,
        Notification,
        Loading,
    }

    /// <summary>
    /// Labels compared against button text; the text itself carries the state between
    /// _Selected_Item_Status, _SelectButton and the notification buttons.
    /// </summary>
    struct ButtonNames
    {
        public const string Select = "Select";
        public const string Buy = "Buy";
        public const string Store = "Store";
        public const string Yes = "Yes";
    }

    [SerializeField] private GameObject NotificationBackground;
    [SerializeField] private GameObject MainPanal;
    [SerializeField] private GameObject LoadingPanal;
    [SerializeField] private GameObject NotificationPanal;
    [SerializeField] private AudioSource ButtonClickSound;

    [SerializeField] private Text SelectButtonText;
    [SerializeField] private GameObject LeftButton;
    [SerializeField] private GameObject RightButton;

    [SerializeField] private Text NotificationTrueText;
    [SerializeField] private Text NotificationFalseText;
    [SerializeField] private Text NotificationHeading;
    [SerializeField] private Text NotificationBody;

    [SerializeField] private GameObject ItemImageParent;
    [SerializeField] private GameObject ItemPropertiesParent;

    [SerializeField] private Text UnlockText;
    [SerializeField] private Text CoinText;

    private int ItemIndex;
    /// <summary>
    /// Index of the item shown last, hidden on the next redraw; it starts at 0.
    /// </summary>
    private int PreviousSelectionIndex;

    /// <summary>
    /// Price text and its parent for the shown item, looked up again on every redraw; the text must
    /// parse as an integer for the buy checks.
    /// </summary>
    private Text CurrentWeaponPrice;
    private GameObject PriceFieldParent;
    /// <summary>
    /// One entry per item; ItemIndex indexes this array, so its 5 entries must cover every item
    /// child.
    /// </summary>
    private int[] AvalabilityStatus = Enumerable.Repeat(0, 5).ToArray();

    void Start()
    {
        if (PlayerPrefs.GetInt("Ads") == 0)
        {
            AdsManagerKG.ShowBanner();
        }
        _ChangePanal(UserInterfacePanal.Main);
        for (int i = 0; i < AvalabilityStatus.Length; i++)
        {
            if (i == 0)
            {
                // Item 0 is always unlocked; items 1–4 read the keys AvailabilityOfItem1 to
                // AvailabilityOfItem4.
                AvalabilityStatus[i] = GameConstantLocal.Items.Status.Available;
            }
            else
            {
                AvalabilityStatus[i] = PlayerPrefs.GetInt("AvailabilityOfItem" + (i), GameConstantLocal.GamePlayerPrefs.DefaultValues.Item.AvailabilityOfItem);
            }
        }
        if (GameConstantLocal.SceneIndex.Previous == GameConstantLocal.SceneIndex.Store)
        {
            // _StoreButton saves the index in Items.SelectedItem, so coming back from the store
            // shows the same item.
            ItemIndex = GameConstantLocal.Items.SelectedItem;
        }
        else
        {
            ItemIndex = PlayerPrefs.GetInt("CurrentItem", GameConstantLocal.GamePlayerPrefs.DefaultValues.Item.CurrentItem);
        }
        _Selected_Item_Status();
    }


    public void Back_Button()
    {
        GameConstantLocal.SceneIndex.Previous = SceneManager.GetActiveScene().buildIndex;
        ButtonClickSound.Play();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }

    public void _LeftButtonPressed()
    {
        ButtonClickSound.Play();
        // At the first item, neither index changes and the redraw just repeats.
        if (ItemIndex > 0)
        {
            PreviousSelectionIndex = ItemIndex;
            ItemIndex--;
        }
        _Selected_Item_Status();
    }

    public void _RightButtonPressed()
    {
        ButtonClickSound.Play();
        // The last valid index comes from the number of item images.
        if (ItemIndex < ItemImageParent.transform.childCount - 1)
        {
            PreviousSelectionIndex = ItemIndex;
            ItemIndex++;
        }
        _Selected_Item_Status();
    }

    public void _SelectButton()
    {
        GameConstantLocal.SceneIndex.Previous = SceneManager.GetActiveScene().buildIndex;

        ButtonClickSound.Play();
        // _Selected_Item_Status set this label: Select for unlocked items, Buy for locked ones.
        if (SelectButtonText.text == ButtonNames.Select)
        {
            _ChangePanal(UserInterfacePanal.Loading);
            PlayerPrefs.SetInt("CurrentItem", ItemIndex);
            if (PlayerPrefs.GetInt("Ads") == 0)
            {
                AdsManagerKG.ShowStaticInterstitial();
                AdsManagerKG.HideBanner();
                SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex + 1);
            }
            else
            {
                SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex + 1);
            }

        }
        else
        {
            string valueForBuy;
            // 300 coins against a price of 500 gives the not-enough-coins notification; 500 coins
            // or more gives the confirm.
            if (PlayerPrefs.GetInt("CurrentCash", GameConstantLocal.GamePlayerPrefs.DefaultValues.Cash.CurrentCash) < int.Parse(CurrentWeaponPrice.text))
            {
                NotificationTrueText.text = ButtonNames.Store;
                valueForBuy = "Sorry";
            }
            else
            {
                NotificationTrueText.text = ButtonNames.Yes;
                valueForBuy = ButtonNames.Buy;
            }
            Activate_Notification(valueForBuy);
        }
    }

    public void Notification_False_Button()
    {
        ButtonClickSound.Play();
        if (NotificationPanal.activeSelf)
        {
            _ChangePanal(UserInterfacePanal.Main);
        }
    }

    public void Notification_True_Button()
    {
        // Clicks while the notification is hidden do nothing; the label set by
        // Activate_Notification chooses the action.
        if (NotificationPanal.activeSelf)
        {
            if (NotificationTrueText.text == ButtonNames.Buy)
            {
                ButtonClickSound.Play();
                int Cash = PlayerPrefs.GetInt("CurrentCash", GameConstantLocal.GamePlayerPrefs.DefaultValues.Cash.CurrentCash);
                // 1200 coins minus a price of 500 saves 700; the item is then marked available in
                // both the pref and the array before the redraw.
                Cash -= int.Parse(CurrentWeaponPrice.text);
                PlayerPrefs.SetInt("CurrentCash", Cash);
                CoinText.text = Cash.ToString();
                PlayerPrefs.SetInt("AvailabilityOfItem" + (ItemIndex), GameConstantLocal.Items.Status.Available);
                AvalabilityStatus[ItemIndex] = GameConstantLocal.Items.Status.Available;
                _Selected_Item_Status();
                _ChangePanal(UserInterfacePanal.Main);
            }
            else
            {
                _StoreButton();
            }
        }
    }

    void Activate_Notification(string Type)
    {
        _ChangePanal(UserInterfacePanal.Notification);
        // Any type but Buy shows the not-enough-coins text with a Store action.
        if (Type == ButtonNames.Buy)
        {
            NotificationHeading.text = "Confirm";
            NotificationBody.text = "Do you Really Want To Buy this Item?";
            NotificationFalseText.text = "No";
            NotificationTrueText.text = ButtonNames.Buy;
        }
        else
        {
            NotificationHeading.text = "Sorry";
            NotificationBody.text = "You Can't buy this Item Because you don't have enough Coins. To get more Coins click on Store Button.";
            NotificationFalseText.text = "Cancel";
            NotificationTrueText.text = ButtonNames.Store;
        }
    }

    public void _StoreButton()
    {
        ButtonClickSound.Play();
        GameConstantLocal.Items.SelectedItem = ItemIndex;
        GameConstantLocal.SceneIndex.Previous = SceneManager.GetActiveScene().buildIndex;
        SceneManager.LoadScene(GameConstantLocal.SceneIndex.Store);
    }

    void _Selected_Item_Status()
    {
        // Each item properties child needs a "Price" child whose first child holds the Text.
        CurrentWeaponPrice = ItemPropertiesParent.transform.GetChild(ItemIndex).Find("Price").GetChild(0).GetComponent<Text>();
        PriceFieldParent = ItemPropertiesParent.transform.GetChild(ItemIndex).Find("Price").gameObject;

        // Only the previous and current children are toggled, so every other item must already be
        // inactive in the scene. In Start the previous index is 0, so item 0 is hidden unless it
        // is the one shown.
        ItemImageParent.transform.GetChild(PreviousSelectionIndex).gameObject.SetActive(false);
        ItemPropertiesParent.transform.GetChild(PreviousSelectionIndex).gameObject.SetActive(false);

        ItemImageParent.transform.GetChild(ItemIndex).gameObject.SetActive(true);
        ItemPropertiesParent.transform.GetChild(ItemIndex).gameObject.SetActive(true);

        CoinText.text = PlayerPrefs.GetInt("CurrentCash", GameConstantLocal.GamePlayerPrefs.DefaultValues.Cash.CurrentCash).ToString();

        if (AvalabilityStatus[ItemIndex] == GameConstantLocal.Items.Status.Available)
        {
            UnlockText.text = "Unlocked";
            // The price is hidden only for unlocked items; locked ones keep whatever state the
            // price field already has.
            PriceFieldParent.SetActive(false);
            SelectButtonText.text = ButtonNames.Select;
        }
        else
        {
            UnlockText.text = "Locked";
            SelectButtonText.text = ButtonNames.Buy;
        }

        // Arrows are hidden at each end of the list.
        if (ItemIndex > 0)
        {
            LeftButton.SetActive(true);
        }
        else
        {
            LeftButton.SetActive(false);
        }
        if (ItemIndex < ItemImageParent.transform.childCount - 1)
        {
            RightButton.SetActive(true);
        }
        else
        {
            RightButton.SetActive(false);
        }

    }

    void _ChangePanal(UserInterfacePanal Panal)
    {
        // Exactly one of the main, notification and loading panels ends up on; the notification
        // and loading panels share the background.
        if (Panal == UserInterfacePanal.Main)
        {
            MainPanal.SetActive(true);
        }
        else
        {
            MainPanal.SetActive(false);
        }

        if (Panal == UserInterfacePanal.Loading || Panal == UserInterfacePanal.Notification)
        {
            NotificationBackground.SetActive(true);
        }
        else
        {
            NotificationBackground.SetActive(false);
        }
        if (Panal == UserInterfacePanal.Notification)
        {
            NotificationPanal.SetActive(true);
        }
        else
        {
            NotificationPanal.SetActive(false);
        }
        if (Panal == UserInterfacePanal.Loading)
        {
            LoadingPanal.SetActive(true);
        }
        else
        {
            LoadingPanal.SetActive(false);
        }
    }
}
