/*
 * Scene singleton that holds Inspector references to the UI panels, exposes them read-only, and
 * connects them to game events. Awake subscribes to LevelManager events for facts,
 * level-completion checks and level loading, and routes empty dialog clicks to DialogManager;
 * OnDisable removes the same handlers. The die text is created on first access from a Resources
 * prefab. When a weapon, opponent or death fact is done, the status panel shows the combined state
 * of all three facts, unless a Valhalla sequence takes over on death.
 */
using UnityEngine;

public class UIManager : Singleton<UIManager>
{
    [SerializeField]
    private Canvas canvas;

    [SerializeField]
    private MovementPanel m_movementPanel;
    public MovementPanel MovementPanel { get { return m_movementPanel; } }

    [SerializeField]
    private StatusPanel m_statusUI;
    [SerializeField]
    private ArchieStatusPanel m_archieStatusUI;
    public StatusPanel StatusUI { get { return m_statusUI; } }
    public ArchieStatusPanel ArchieStatusUI { get { return m_archieStatusUI; } }

    [SerializeField]
    private DialogUI m_dialogUI;
    public DialogUI DialogUI { get { return m_dialogUI; } }

    [SerializeField]
    private ConfirmationPanel m_confirmationPanel;
    public ConfirmationPanel ConfirmationPanel { get { return m_confirmationPanel; } }

    [SerializeField]
    private GameObject m_pointer;
    public GameObject Pointer { get { return m_pointer; } }

    [SerializeField]
    private LoadingScreen m_loadingScreen;
    public LoadingScreen LoadingScreen { get { return m_loadingScreen; } }
    public Canvas UIMainCanvas { get { return canvas; } }

    [SerializeField]
    private PopDown m_menuPanel;
    public PopDown MenuPanel { get { return m_menuPanel; } }

    [SerializeField]
    private GameObject m_inventoryPanel;

    [SerializeField]
    private PurchasePanel m_purchasePanel;
    public PurchasePanel PurchasePanel { get { return m_purchasePanel; } }

    [SerializeField]
    private SettingsPanel m_settingsPanel;
    public SettingsPanel SettingsPanel { get { return m_settingsPanel; } }

    [SerializeField]
    private TitlesPanel m_titlesPanel;
    public TitlesPanel TitlesPanel { get { return m_titlesPanel; } }

    [SerializeField]
    private PurchasePicturePanel m_purchasePicturePanel;
    public PurchasePicturePanel PurchasePicturePanel { get { return m_purchasePicturePanel; } }

    [SerializeField]
    private StoryLockedPanel m_storyLockedPanel;
    public StoryLockedPanel StoryLockedPanel { get { return m_storyLockedPanel; } }

    [SerializeField]
    private TellStoryPanel m_tellStoryPanel;
    public TellStoryPanel TellStoryPanel { get { return m_tellStoryPanel; } }

	[SerializeField]
	private RateUsPanel m_rateUsPanel;
	public RateUsPanel RateUsPanel { get { return m_rateUsPanel; } }

    public GameObject InventoryPanel { get { return m_inventoryPanel; } }

	private DieText m_dieText;

	private const string GO_AND_DIE_TEXT_PATH = "UI/StartText/DieText";

	public DieText DieText
	{
		get 
		{
			if (m_dieText == null)
			{
				// Unity's == treats a destroyed object as null, so a destroyed die text is
				// recreated; the prefab must exist at this Resources path.
				m_dieText = Instantiate (Resources.Load<GameObject> (GO_AND_DIE_TEXT_PATH)).GetComponent<DieText> ();
				// Passing false keeps the prefab's local position, rotation and scale, so its
				// layout stays relative to the canvas.
				m_dieText.transform.SetParent (canvas.transform, false);
			}

			return m_dieText; 
		}
	}

    public GameObject feedbackButton;

    protected override void Awake()
    {
		base.Awake();

        LevelManager.Instance.OnFactDone += OnFactDone;
        LevelManager.Instance.OnLevelCompletionStatusChecked += ShowStatusUIWithDefaultAnimation;
        // These delegates bind the panel instance present now; removal in OnDisable matches them
        // because delegate equality compares target and method.
        LevelManager.Instance.OnStartLoadingNewLevel += LoadingScreen.OnStartLoadingNewLevel;
        LevelManager.Instance.OnLevelTransitionDone += LoadingScreen.OnLevelTransitionDone;
        LevelManager.Instance.OnLevelLoadingProgressChanged += LoadingScreen.UpdateProgress;

        // DialogUI is optional; without it no empty dialog click is routed.
        if (DialogUI != null)
        {
            DialogUI.OnEmptyClick += DialogManager.OnContinue;
        }
    }

    private void OnFactDone(Fact fact)
    {
        if (fact == Fact.WeaponFounded || fact == Fact.OpponentFounded || fact == Fact.VikingDie)
        {
            // Other facts are ignored here. All three facts are read, so the panel shows
            // everything done so far, not only the fact just added.
            bool hasWeapon = LevelManager.ContainsFact(Fact.WeaponFounded);
            bool hasOpponent = LevelManager.ContainsFact(Fact.OpponentFounded);
            bool vikingDie = LevelManager.ContainsFact(Fact.VikingDie);

            FlyToValhallaBase flyToValhalla = FindObjectOfType<FlyToValhallaBase>();

            if(flyToValhalla != null)
            {
                flyToValhalla.Init(hasWeapon, hasOpponent, vikingDie, null);
            }

            // Weapon and opponent facts always show the panel; a death shows it unless a
            // FlyToValhallaBase exists and WillShowValhalla returns true.
            if(flyToValhalla == null || (!flyToValhalla.WillShowValhalla() || fact != Fact.VikingDie))
            {
                // The animation index follows the fact: weapon 1, opponent 2, death 3.
                StatusUI.ShowForTime(hasWeapon, hasOpponent, vikingDie, null, (StatusPanel.OpenAnimationType)(fact == Fact.WeaponFounded ? 1 : (fact == Fact.OpponentFounded ? 2 : 3)));     
            }
        }
    }

    public void ShowStatusUIWithDefaultAnimation(bool enableWeapon, bool enableEnemy, bool vikingDie, System.Action action)
    {
        StatusUI.ShowForTimeWithDefaultAnimation(enableWeapon, enableEnemy, vikingDie, action);
    }

    void OnDisable()
    {
        // Removes exactly the handlers added in Awake; the null check skips this when no
        // LevelManager instance is returned.
        if (LevelManager.Instance != null)
        {
            LevelManager.Instance.OnLevelCompletionStatusChecked -= ShowStatusUIWithDefaultAnimation;
            LevelManager.Instance.OnFactDone -= OnFactDone;
            LevelManager.Instance.OnStartLoadingNewLevel -= LoadingScreen.OnStartLoadingNewLevel;
            LevelManager.Instance.OnLevelTransitionDone -= LoadingScreen.OnLevelTransitionDone;
            LevelManager.Instance.OnLevelLoadingProgressChanged -= LoadingScreen.UpdateProgress;
        }

        if (DialogUI != null)
        {
            DialogUI.OnEmptyClick -= DialogManager.OnContinue;
        }
    }
}
