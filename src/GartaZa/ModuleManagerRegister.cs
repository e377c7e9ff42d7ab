
/*
 * Registers the game's modules with the shared ModuleManager in four passes: model instances, UI
 * controller instances, controller instances and, last, UI classes by Type. Each entry pairs a
 * string key with its object. Most keys are the module's base name plus Model, UICtrl, Ctrl or UI,
 * so code that looks a module up by name must use these exact strings. The countdown popup, for
 * example, has an entry in all four passes: AdcomingModel, AdcomingUICtrl, AdcomingCtrl and
 * AdcomingUI. The methods share no state beyond the ModuleManager singleton. Each one creates its
 * objects when it is called, so calling a method twice creates a second set of instances.
 */
namespace GartaZa
{
	//1.Model
	public static class ModuleManagerRegister
	{
		/// <summary>
		/// Creates one instance of each model and stores it under its key. No model receives
		/// another as an argument, so the calls depend on one another only through the manager they
		/// share.
		/// </summary>
		public static void AutoRegisterModel()
		{
			// Each of the four methods fetches the same singleton itself rather than taking it as
			// a parameter, so any pass can be called on its own.
			ModuleManager manager = BaseInterfaceManager<ModuleManager>.Instance;
			
			manager.AddModel("RewardAniModel", new RewardAniModel());
			manager.AddModel("GameLoginModel", new GameLoginModel());
			manager.AddModel("JoastModel", new JoastModel());
			manager.AddModel("LoadingModel", new LoadingModel());
			manager.AddModel("MenuModel", new MenuModel());
			// The key is "LanguageModel" but the class is LanguageViewModel, so lookups must use
			// this key. The matching UI controller, controller and UI type below are registered
			// under LanguageView names.
			manager.AddModel("LanguageModel", new LanguageViewModel());
			manager.AddModel("NetLoadingModel", new NetLoadingModel());
			manager.AddModel("OpenBgModel", new OpenBgModel());        
			manager.AddModel("PrivacyModel", new PrivacyModel());  
			manager.AddModel("RewardModel", new RewardModel());
			manager.AddModel("RainPlayModel", new RainPlayModel());
			manager.AddModel("ChoosePropModel", new ChoosePropModel());
			manager.AddModel("BuyPropModel", new BuyPropModel());
			manager.AddModel("GameResultModel", new GameResultModel());
			// AddViewModel has only empty hooks. This entry gives the AddView module a model
			// beside AddViewUICtrl, AddViewCtrl and AddViewUI in the later passes.
			manager.AddModel("AddViewModel", new AddViewModel());
			manager.AddModel("OpenGameModel", new OpenGameModel());
			manager.AddModel("NewTaskModel", new NewTaskModel());
			manager.AddModel("GetTaskRewardModel", new GetTaskRewardModel());
			manager.AddModel("RewardboxModel", new RewardboxModel());
			manager.AddModel("PayloadingModel", new PayloadingModel());
			manager.AddModel("FirstRewardModel", new FirstRewardModel());
			manager.AddModel("HallModel", new HallModel());
			manager.AddModel("FXWndModel", new FXWndModel());
			manager.AddModel("SignInViewModel", new SignInViewModel());
			manager.AddModel("WheelViewModel", new WheelViewModel());
			manager.AddModel("PassViewModel", new PassViewModel());
			manager.AddModel("PassunlockModel", new PassunlockModel());
			manager.AddModel("BuygoldModel", new BuygoldModel());
			// AdcomingModel has only empty hooks. It is registered here under the key
			// "AdcomingModel".
			manager.AddModel("AdcomingModel", new AdcomingModel());
			manager.AddModel("MailViewModel", new MailViewModel());
			manager.AddModel("PersonViewModel", new PersonViewModel());
			manager.AddModel("GuideViewModel", new GuideViewModel());
			manager.AddModel("TipsViewModel", new TipsViewModel());
			manager.AddModel("RecordViewModel", new RecordViewModel());
			manager.AddModel("ThreeDaysGiftModel", new ThreeDaysGiftModel());
			manager.AddModel("RewardMulNewModel", new RewardMulNewModel());
			manager.AddModel("LuckyPackModel", new LuckyPackModel());
			manager.AddModel("NewEndModel", new NewEndModel());
			manager.AddModel("UnlockLevelModel", new UnlockLevelModel());
			manager.AddModel("AlubumModel", new AlubumModel());
			manager.AddModel("AlbumDetailModel", new AlbumDetailModel());
			manager.AddModel("LiveModel", new LiveModel());
			manager.AddModel("LiveDetailModel", new LiveDetailModel());
			// The four SecretAlbums models follow LiveDetailModel here, but in the UI controller
			// pass they come before RecordViewUICtrl. The keys match across passes; only the
			// position differs.
			manager.AddModel("SecretAlbumsModel", new SecretAlbumsModel());
			manager.AddModel("SecretUnlockModel", new SecretUnlockModel());
			manager.AddModel("SecretAlbumsNextModel", new SecretAlbumsNextModel());
			manager.AddModel("SecretDetailModel", new SecretDetailModel());
			manager.AddModel("VipClubViewModel", new VipClubViewModel());
			manager.AddModel("LiveUnlockModel", new LiveUnlockModel());
			manager.AddModel("SubUnlockModel", new SubUnlockModel());
			manager.AddModel("ScAlbumLockModel", new ScAlbumLockModel());
			manager.AddModel("UnlockTipsModel", new UnlockTipsModel());
			manager.AddModel("NetworkErrorTipsModel", new NetworkErrorTipsModel());
			manager.AddModel("GoldRewardModel", new GoldRewardModel());
			manager.AddModel("ChatChooseModel", new ChatChooseModel());
			manager.AddModel("ChatModel", new ChatModel());
			manager.AddModel("ChatNumberModel", new ChatNumberModel());
			manager.AddModel("ChatUnlockModel", new ChatUnlockModel());
			manager.AddModel("UnlockLevelNewModel", new UnlockLevelNewModel());
			manager.AddModel("BroadcastModel", new BroadcastModel());
			manager.AddModel("EggViewModel", new EggViewModel());
			manager.AddModel("H5Model", new H5Model()); 
			manager.AddModel("ArrowGameModel", new ArrowGameModel());
			manager.AddModel("ArrowThemeModel", new ArrowThemeModel());
			manager.AddModel("ArrowTipsModel", new ArrowTipsModel());
			manager.AddModel("StatementViewModel", new StatementViewModel());
			manager.AddModel("PettyAwardModel", new PettyAwardModel());
			manager.AddModel("SaveingPotModel", new SaveingPotModel());
			manager.AddModel("MakeupConfirmModel", new MakeupConfirmModel());
			manager.AddModel("GameAgainModel", new GameAgainModel());
			manager.AddModel("ArrowSettingModel", new ArrowSettingModel());
			manager.AddModel("ArrowGameResultModel", new ArrowGameResultModel());
			manager.AddModel("RedeemCodeModel", new RedeemCodeModel());
		}
		
		//2.UICtrl
		public static void AutoRegisterUICtrl()
		{
			// Stores one UI controller instance per screen. AdcomingUICtrl, for one, subscribes
			// its OpenUI and CloseUI to fixed open and close messages in AddListener. The order of
			// this list differs from the model pass, for example AdcomingUICtrl right after
			// LoadingUICtrl, and no call here relies on another having run first.
			ModuleManager manager = BaseInterfaceManager<ModuleManager>.Instance;
			
			manager.AddUICtrl("RewardAniUICtrl", new RewardAniUICtrl());
			manager.AddUICtrl("GameLoginUICtrl", new GameLoginUICtrl());
			manager.AddUICtrl("JoastUICtrl", new JoastUICtrl());
			manager.AddUICtrl("LoadingUICtrl", new LoadingUICtrl());
			// AdcomingUICtrl builds its AdcomingUI itself in OpenUI and passes itself to the
			// constructor. The uiName that popup sets, "AdcomingUI", equals the type key
			// registered in the fourth pass.
			manager.AddUICtrl("AdcomingUICtrl", new AdcomingUICtrl());
			manager.AddUICtrl("MenuUICtrl", new MenuUICtrl());
			// Registered under the LanguageView name, unlike the "LanguageModel" key in the model
			// pass.
			manager.AddUICtrl("LanguageViewUICtrl", new LanguageViewUICtrl());
			manager.AddUICtrl("NetLoadingUICtrl", new NetLoadingUICtrl());
			manager.AddUICtrl("OpenBgUICtrl", new OpenBgUICtrl());       
			manager.AddUICtrl("PrivacyUICtrl", new PrivacyUICtrl());
			manager.AddUICtrl("RewardUICtrl", new RewardUICtrl());
			manager.AddUICtrl("RainPlayUICtrl", new RainPlayUICtrl());
			manager.AddUICtrl("ChoosePropUICtrl", new ChoosePropUICtrl());
			manager.AddUICtrl("BuyPropUICtrl", new BuyPropUICtrl());
			manager.AddUICtrl("GameResultUICtrl", new GameResultUICtrl());
			manager.AddUICtrl("AddViewUICtrl", new AddViewUICtrl());
			manager.AddUICtrl("OpenGameUICtrl", new OpenGameUICtrl());
			manager.AddUICtrl("NewTaskUICtrl", new NewTaskUICtrl());
			manager.AddUICtrl("GetTaskRewardUICtrl", new GetTaskRewardUICtrl());
			manager.AddUICtrl("RewardboxUICtrl", new RewardboxUICtrl());
			manager.AddUICtrl("PayloadingUICtrl", new PayloadingUICtrl());
			manager.AddUICtrl("FirstRewardUICtrl", new FirstRewardUICtrl());
			manager.AddUICtrl("HallUICtrl", new HallUICtrl());
			manager.AddUICtrl("FXWndUICtrl", new FXWndUICtrl());
			manager.AddUICtrl("SignInViewUICtrl", new SignInViewUICtrl());
			manager.AddUICtrl("WheelViewUICtrl", new WheelViewUICtrl());
			manager.AddUICtrl("PassViewUICtrl", new PassViewUICtrl());
			manager.AddUICtrl("PassunlockUICtrl", new PassunlockUICtrl());
			manager.AddUICtrl("BuygoldUICtrl", new BuygoldUICtrl());
			manager.AddUICtrl("MailViewUICtrl", new MailViewUICtrl());
			manager.AddUICtrl("PersonViewUICtrl", new PersonViewUICtrl());
			manager.AddUICtrl("GuideViewUICtrl", new GuideViewUICtrl());
			manager.AddUICtrl("TipsViewUICtrl", new TipsViewUICtrl());
			// These four SecretAlbums entries sit before RecordViewUICtrl here, while in the model
			// pass they follow LiveDetailModel.
			manager.AddUICtrl("SecretAlbumsUICtrl", new SecretAlbumsUICtrl());
			manager.AddUICtrl("SecretUnlockUICtrl", new SecretUnlockUICtrl());
			manager.AddUICtrl("SecretAlbumsNextUICtrl", new SecretAlbumsNextUICtrl());
			manager.AddUICtrl("SecretDetailUICtrl", new SecretDetailUICtrl());
			manager.AddUICtrl("RecordViewUICtrl", new RecordViewUICtrl());
			manager.AddUICtrl("ThreeDaysGiftUICtrl", new ThreeDaysGiftUICtrl());
			manager.AddUICtrl("RewardMulNewUICtrl", new RewardMulNewUICtrl());
			manager.AddUICtrl("LuckyPackUICtrl", new LuckyPackUICtrl());
			manager.AddUICtrl("NewEndUICtrl", new NewEndUICtrl());
			manager.AddUICtrl("UnlockLevelUICtrl", new UnlockLevelUICtrl());
			manager.AddUICtrl("AlubumUICtrl", new AlubumUICtrl());
			manager.AddUICtrl("AlbumDetailUICtrl", new AlbumDetailUICtrl());
			manager.AddUICtrl("LiveUICtrl", new LiveUICtrl());
			manager.AddUICtrl("LiveDetailUICtrl", new LiveDetailUICtrl());
			manager.AddUICtrl("VipClubViewUICtrl", new VipClubViewUICtrl());
			manager.AddUICtrl("LiveUnlockUICtrl", new LiveUnlockUICtrl());
			manager.AddUICtrl("SubUnlockUICtrl", new SubUnlockUICtrl());
			manager.AddUICtrl("ScAlbumLockUICtrl", new ScAlbumLockUICtrl());
			manager.AddUICtrl("UnlockTipsUICtrl", new UnlockTipsUICtrl());
			manager.AddUICtrl("NetworkErrorTipsUICtrl", new NetworkErrorTipsUICtrl());
			manager.AddUICtrl("GoldRewardUICtrl", new GoldRewardUICtrl());
			manager.AddUICtrl("ChatChooseUICtrl", new ChatChooseUICtrl());
			manager.AddUICtrl("ChatUICtrl", new ChatUICtrl());
			manager.AddUICtrl("ChatNumberUICtrl", new ChatNumberUICtrl());
			manager.AddUICtrl("ChatUnlockUICtrl", new ChatUnlockUICtrl());
			manager.AddUICtrl("UnlockLevelNewUICtrl", new UnlockLevelNewUICtrl());
			manager.AddUICtrl("BroadcastUICtrl", new BroadcastUICtrl());
			manager.AddUICtrl("EggViewUICtrl", new EggViewUICtrl());
			manager.AddUICtrl("H5UICtrl", new H5UICtrl()); 
			manager.AddUICtrl("ArrowGameUICtrl", new ArrowGameUICtrl());
			manager.AddUICtrl("ArrowThemeUICtrl", new ArrowThemeUICtrl());
			manager.AddUICtrl("ArrowTipsUICtrl", new ArrowTipsUICtrl());
			manager.AddUICtrl("StatementViewUICtrl", new StatementViewUICtrl());
			manager.AddUICtrl("PettyAwardUICtrl", new PettyAwardUICtrl());
			manager.AddUICtrl("SaveingPotUICtrl", new SaveingPotUICtrl());
			manager.AddUICtrl("MakeupConfirmUICtrl", new MakeupConfirmUICtrl());
			manager.AddUICtrl("GameAgainUICtrl", new GameAgainUICtrl());
			manager.AddUICtrl("ArrowSettingUICtrl", new ArrowSettingUICtrl());
			manager.AddUICtrl("ArrowGameResultUICtrl", new ArrowGameResultUICtrl());
			manager.AddUICtrl("RedeemCodeUICtrl", new RedeemCodeUICtrl());
		}
		       
		//3.Ctrl
		public static void AutoRegisterCtrl()
		{
			// Stores one controller instance per module. AdcomingCtrl and AddViewCtrl set their
			// static Instance in OnInit and clear it in OnDispose. They have no constructor of
			// their own, so whether Instance is set depends on when OnInit runs, not on the new
			// call here.
			ModuleManager manager = BaseInterfaceManager<ModuleManager>.Instance;
			
			manager.AddCtrl("RewardAniCtrl", new RewardAniCtrl());
			manager.AddCtrl("GameLoginCtrl", new GameLoginCtrl());
			manager.AddCtrl("JoastCtrl", new JoastCtrl());
			manager.AddCtrl("LoadingCtrl", new LoadingCtrl());
			manager.AddCtrl("MenuCtrl", new MenuCtrl());
			manager.AddCtrl("LanguageViewCtrl", new LanguageViewCtrl());
			// This is the object that sets AdcomingCtrl.Instance to itself when its OnInit runs.
			manager.AddCtrl("AdcomingCtrl", new AdcomingCtrl());
			manager.AddCtrl("NetLoadingCtrl", new NetLoadingCtrl());
			manager.AddCtrl("OpenBgCtrl", new OpenBgCtrl());             
			manager.AddCtrl("PrivacyCtrl", new PrivacyCtrl());
			manager.AddCtrl("RewardCtrl", new RewardCtrl());
			// PreferencesDataReadyCtrl appears only in this pass. None of the other three methods
			// adds a model, UI controller or UI type with that name.
			manager.AddCtrl("PreferencesDataReadyCtrl", new PreferencesDataReadyCtrl());
			manager.AddCtrl("RainPlayCtrl", new RainPlayCtrl());
			manager.AddCtrl("ChoosePropCtrl", new ChoosePropCtrl());
			manager.AddCtrl("BuyPropCtrl", new BuyPropCtrl());
			manager.AddCtrl("GameResultCtrl", new GameResultCtrl());
			// The controller half of the AddView module. Its model is AddViewModel from the first
			// pass.
			manager.AddCtrl("AddViewCtrl", new AddViewCtrl());
			manager.AddCtrl("OpenGameCtrl", new OpenGameCtrl());
			manager.AddCtrl("NewTaskCtrl", new NewTaskCtrl());
			manager.AddCtrl("GetTaskRewardCtrl", new GetTaskRewardCtrl());
			manager.AddCtrl("RewardboxCtrl", new RewardboxCtrl());
			manager.AddCtrl("SignInViewCtrl", new SignInViewCtrl());
			manager.AddCtrl("PayloadingCtrl", new PayloadingCtrl());
			manager.AddCtrl("FirstRewardCtrl", new FirstRewardCtrl());
			manager.AddCtrl("HallCtrl", new HallCtrl());
			manager.AddCtrl("FXWndCtrl", new FXWndCtrl());
			manager.AddCtrl("WheelViewCtrl", new WheelViewCtrl());
			manager.AddCtrl("PassViewCtrl", new PassViewCtrl());
			manager.AddCtrl("PassunlockCtrl", new PassunlockCtrl());
			manager.AddCtrl("BuygoldCtrl", new BuygoldCtrl());
			manager.AddCtrl("MailViewCtrl", new MailViewCtrl());
			manager.AddCtrl("PersonViewCtrl", new PersonViewCtrl());
			manager.AddCtrl("GuideViewCtrl", new GuideViewCtrl());
			manager.AddCtrl("TipsViewCtrl", new TipsViewCtrl());
			manager.AddCtrl("RecordViewCtrl", new RecordViewCtrl());
			manager.AddCtrl("ThreeDaysGiftCtrl", new ThreeDaysGiftCtrl());
			manager.AddCtrl("RewardMulNewCtrl", new RewardMulNewCtrl());
			manager.AddCtrl("LuckyPackCtrl", new LuckyPackCtrl());
			manager.AddCtrl("NewEndCtrl", new NewEndCtrl());
			manager.AddCtrl("UnlockLevelCtrl", new UnlockLevelCtrl());
			manager.AddCtrl("AlubumCtrl", new AlubumCtrl());
			manager.AddCtrl("AlbumDetailCtrl", new AlbumDetailCtrl());
			manager.AddCtrl("NewEndCtrl", new NewEndCtrl());
			manager.AddCtrl("UnlockLevelCtrl", new UnlockLevelCtrl());
			manager.AddCtrl("SecretAlbumsCtrl", new SecretAlbumsCtrl());
			manager.AddCtrl("SecretUnlockCtrl", new SecretUnlockCtrl());
			manager.AddCtrl("SecretAlbumsNextCtrl", new SecretAlbumsNextCtrl());
			manager.AddCtrl("SecretDetailCtrl", new SecretDetailCtrl());
			manager.AddCtrl("NewEndCtrl", new NewEndCtrl());
			manager.AddCtrl("UnlockLevelCtrl", new UnlockLevelCtrl());
			manager.AddCtrl("AlubumCtrl", new AlubumCtrl());
			manager.AddCtrl("AlbumDetailCtrl", new AlbumDetailCtrl());
			manager.AddCtrl("LiveCtrl", new LiveCtrl());
			manager.AddCtrl("LiveDetailCtrl", new LiveDetailCtrl());
			manager.AddCtrl("VipClubViewCtrl", new VipClubViewCtrl());
			manager.AddCtrl("LiveUnlockCtrl", new LiveUnlockCtrl());
			manager.AddCtrl("SubUnlockCtrl", new SubUnlockCtrl());
			manager.AddCtrl("ScAlbumLockCtrl", new ScAlbumLockCtrl());
			manager.AddCtrl("UnlockTipsCtrl", new UnlockTipsCtrl());
			manager.AddCtrl("NetworkErrorTipsCtrl", new NetworkErrorTipsCtrl());
			manager.AddCtrl("GoldRewardCtrl", new GoldRewardCtrl());
			manager.AddCtrl("ChatChooseCtrl", new ChatChooseCtrl());
			manager.AddCtrl("ChatCtrl", new ChatCtrl());
			manager.AddCtrl("ChatNumberCtrl", new ChatNumberCtrl());
			manager.AddCtrl("ChatUnlockCtrl", new ChatUnlockCtrl());
			manager.AddCtrl("UnlockLevelNewCtrl", new UnlockLevelNewCtrl());
			manager.AddCtrl("BroadcastCtrl", new BroadcastCtrl());
			manager.AddCtrl("EggViewCtrl", new EggViewCtrl());
			manager.AddCtrl("H5Ctrl", new H5Ctrl());  
			manager.AddCtrl("ArrowGameCtrl", new ArrowGameCtrl());
			manager.AddCtrl("ArrowThemeCtrl", new ArrowThemeCtrl());
			manager.AddCtrl("ArrowTipsCtrl", new ArrowTipsCtrl());
			manager.AddCtrl("StatementViewCtrl", new StatementViewCtrl());
			manager.AddCtrl("PettyAwardCtrl", new PettyAwardCtrl());
			manager.AddCtrl("SaveingPotCtrl", new SaveingPotCtrl());
			manager.AddCtrl("MakeupConfirmCtrl", new MakeupConfirmCtrl());
			manager.AddCtrl("GameAgainCtrl", new GameAgainCtrl());
			manager.AddCtrl("ArrowSettingCtrl", new ArrowSettingCtrl());
			manager.AddCtrl("ArrowGameResultCtrl", new ArrowGameResultCtrl());
			manager.AddCtrl("RedeemCodeCtrl", new RedeemCodeCtrl());
		}
		       
		//4.UI
		public static void AutoRegisterUIType()
		{
			// Unlike the other passes, this one stores System.Type objects rather than instances,
			// so each entry maps a UI name to a class.
			ModuleManager manager = BaseInterfaceManager<ModuleManager>.Instance;
			
			manager.AddUIType("RewardAniUI" , typeof(RewardAniUI));
			manager.AddUIType("FXWndUI" , typeof(FXWndUI));
			manager.AddUIType("GameLoginUI" , typeof(GameLoginUI));
			manager.AddUIType("JoastUI" , typeof(JoastUI));
			manager.AddUIType("LoadingUI" , typeof(LoadingUI));
			manager.AddUIType("MenuUI" , typeof(MenuUI));
			manager.AddUIType("LanguageViewUI" , typeof(LanguageViewUI));
			manager.AddUIType("NetLoadingUI" , typeof(NetLoadingUI));
			manager.AddUIType("OpenBgUI" , typeof(OpenBgUI));
			manager.AddUIType("PrivacyUI" , typeof(PrivacyUI));
			manager.AddUIType("RewardUI" , typeof(RewardUI));
			manager.AddUIType("RainPlayUI" , typeof(RainPlayUI));
			manager.AddUIType("ChoosePropUI" , typeof(ChoosePropUI));
			manager.AddUIType("BuyPropUI" , typeof(BuyPropUI));
			// AdcomingUI has only a constructor that takes an AdcomingUICtrl, and
			// AdcomingUICtrl.OpenUI creates it directly with new. The key matches the uiName set
			// in that constructor.
			manager.AddUIType("AdcomingUI", typeof(AdcomingUI));
			manager.AddUIType("GameResultUI" , typeof(GameResultUI));
			manager.AddUIType("AddViewUI" , typeof(AddViewUI));
			manager.AddUIType("OpenGameUI" , typeof(OpenGameUI));
			manager.AddUIType("NewTaskUI" , typeof(NewTaskUI));
			manager.AddUIType("GetTaskRewardUI" , typeof(GetTaskRewardUI));
			manager.AddUIType("RewardboxUI" , typeof(RewardboxUI));
			manager.AddUIType("PayloadingUI" , typeof(PayloadingUI));
			manager.AddUIType("FirstRewardUI" , typeof(FirstRewardUI));
			manager.AddUIType("HallUI" , typeof(HallUI));
			manager.AddUIType("SignInViewUI" , typeof(SignInViewUI));
			manager.AddUIType("WheelViewUI" , typeof(WheelViewUI));
			manager.AddUIType("PassViewUI" , typeof(PassViewUI));
			manager.AddUIType("PassunlockUI" , typeof(PassunlockUI));
			manager.AddUIType("BuygoldUI" , typeof(BuygoldUI));
			manager.AddUIType("MailViewUI" , typeof(MailViewUI));
			manager.AddUIType("PersonViewUI" , typeof(PersonViewUI));
			manager.AddUIType("GuideViewUI" , typeof(GuideViewUI));
			manager.AddUIType("TipsViewUI" , typeof(TipsViewUI));
			manager.AddUIType("RecordViewUI" , typeof(RecordViewUI));
			manager.AddUIType("ThreeDaysGiftUI" , typeof(ThreeDaysGiftUI));
			manager.AddUIType("RewardMulNewUI" , typeof(RewardMulNewUI));
			manager.AddUIType("LuckyPackUI" , typeof(LuckyPackUI));
			// The SecretAlbums UI types come right after LuckyPackUI here, again in a different
			// position from the model pass.
			manager.AddUIType("SecretAlbumsUI" , typeof(SecretAlbumsUI));
			manager.AddUIType("SecretUnlockUI" , typeof(SecretUnlockUI));
			manager.AddUIType("SecretAlbumsNextUI" , typeof(SecretAlbumsNextUI));
			manager.AddUIType("SecretDetailUI" , typeof(SecretDetailUI));
			manager.AddUIType("NewEndUI" , typeof(NewEndUI));
			manager.AddUIType("UnlockLevelUI" , typeof(UnlockLevelUI));
			manager.AddUIType("AlubumUI" , typeof(AlubumUI));
			manager.AddUIType("AlbumDetailUI" , typeof(AlbumDetailUI));
			manager.AddUIType("LiveUI" , typeof(LiveUI));
			manager.AddUIType("LiveDetailUI" , typeof(LiveDetailUI));
			manager.AddUIType("VipClubViewUI" , typeof(VipClubViewUI));
			manager.AddUIType("LiveUnlockUI" , typeof(LiveUnlockUI));
			manager.AddUIType("SubUnlockUI" , typeof(SubUnlockUI));
			manager.AddUIType("ScAlbumLockUI" , typeof(ScAlbumLockUI));
			manager.AddUIType("UnlockTipsUI" , typeof(UnlockTipsUI));
			manager.AddUIType("NetworkErrorTipsUI" , typeof(NetworkErrorTipsUI));
			manager.AddUIType("GoldRewardUI" , typeof(GoldRewardUI));
			manager.AddUIType("ChatChooseUI" , typeof(ChatChooseUI));
			manager.AddUIType("ChatUI" , typeof(ChatUI));
			manager.AddUIType("ChatNumberUI" , typeof(ChatNumberUI));
			manager.AddUIType("ChatUnlockUI" , typeof(ChatUnlockUI));
			manager.AddUIType("UnlockLevelNewUI" , typeof(UnlockLevelNewUI));
			manager.AddUIType("BroadcastUI" , typeof(BroadcastUI));
			manager.AddUIType("EggViewUI" , typeof(EggViewUI));
			manager.AddUIType("H5UI" , typeof(H5UI));
			manager.AddUIType("ArrowGameUI" , typeof(ArrowGameUI));
			manager.AddUIType("ArrowThemeUI" , typeof(ArrowThemeUI));
			manager.AddUIType("ArrowTipsUI" , typeof(ArrowTipsUI));
			manager.AddUIType("StatementViewUI" , typeof(StatementViewUI));
			manager.AddUIType("PettyAwardUI" , typeof(PettyAwardUI));
			manager.AddUIType("SaveingPotUI" , typeof(SaveingPotUI));
			manager.AddUIType("MakeupConfirmUI" , typeof(MakeupConfirmUI));
			manager.AddUIType("GameAgainUI" , typeof(GameAgainUI));
			manager.AddUIType("ArrowSettingUI" , typeof(ArrowSettingUI));
			manager.AddUIType("ArrowGameResultUI" , typeof(ArrowGameResultUI));
			// RedeemCode is the last entry in each of the four passes, always under its base name
			// plus the pass suffix.
			manager.AddUIType("RedeemCodeUI" , typeof(RedeemCodeUI));
		}
	}
}
