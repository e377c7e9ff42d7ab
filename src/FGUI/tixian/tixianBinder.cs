/*
 * Typed wrappers for components of the tixian UI package, plus a binder that tells FairyGUI's
 * object factory which class to build for each package URL. BindAll must run before any of these
 * components is created. CreateInstance casts the result of UIPackage.CreateObject, and each
 * ConstructFromXML casts its children, so an unregistered URL gives a plain GComponent or GButton
 * and the cast throws. Each ConstructFromXML first lets the base class build children, controllers
 * and transitions from the package XML, then keeps references by position. Those positions must
 * follow the child order in the package, and skipped indices are children left unbound.
 */
using FairyGUI;

namespace FGUI.tixian
{
	/// <summary>
	/// Large panel binding four controllers, one transition and fifty-two children. Several
	/// children are other wrappers from this file (com_enter, com_firstname, com_lastname,
	/// com_task, com_newRecord, com_info), so building it relies on all of them being registered.
	/// </summary>
	public class com_confirm : GComponent
	{
		public Controller cont_state;
		public Controller cont_confirm;
		public Controller show_pay;
		public Controller level_state;
		/// <summary>
		/// The field named com_info holds a com_enter, while com_pay further down holds a com_info;
		/// the cast type, not the field name, decides what each refers to.
		/// </summary>
		public com_enter com_info;
		public com_firstname com_fname;
		public com_lastname com_lname;
		public GTextField text_payhint;
		public GTextField text_title;
		public GTextField text_smaill_title;
		public GTextField nrules;
		public com_task com_task;
		public GTextField text_query;
		public GTextField nrules_2;
		public GTextField text_payhint_2;
		public GTextField text_title_2;
		public GProgressBar pb_condi1;
		public com_newRecord com_newRecord;
		public com_info com_pay;
		public GTextField text_smaill_title_2;
		public GTextField text_chneedlv;
		public GTextField text_ch_title;
		public GTextField text_chdate;
		public GTextField text_chdate3;
		public GTextField text_number0;
		public GTextField text_number1;
		public GTextField text_number2;
		public btn_pay btn_watch;
		public GButton btn_close;
		public btn_get btn_tab;
		public btn_get btn_earn;
		public btn_get btn_chout;
		public btn_get btn_confirm;
		public btn_get btn_check_level;
		public GTextField text_nowch;
		public GButton btn_task_watch;
		public GTextField text_cashneedlv;
		public GTextField text_leveltime;
		public GTextField lab_lv_need_des;
		public GButton btn_watchad;
		public cash_levelcom com_chlevel;
		public GGroup group_;
		public GTextField lab_mn;
		public GTextField text_rate1;
		public GList list_kicket;
		public GTextField lab_mn2;
		public GTextField text_rate;
		public GTextField lab_ticket;
		public GTextField lab_code;
		public btn_code btn_copy;
		public btn_code btn_contact_us;
		public GButton btn_back;
		public GTextField lab_ads;
		public btn_get btn_inline_ok;
		public GRichTextField text_condi1;
		public GRichTextField text_ch_number;
		public Transition t0;

		public const string URL = "ui://md8tkwlzut66d";

		/// <summary>
		/// Builds a new instance from the tixian package; the cast holds only if com_confirm has
		/// been registered for URL, which BindAll does.
		/// </summary>
		public static com_confirm CreateInstance()
		{
			return (com_confirm)UIPackage.CreateObject("tixian", "com_confirm");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			// Must run first: children, controllers and transitions don't exist until the base
			// class has read the XML, so every GetChildAt below depends on it.
			base.ConstructFromXML(xml);

			// Controllers have their own index list in declaration order, so 0 to 3 must stay
			// cont_state, cont_confirm, show_pay and level_state in the package.
			cont_state = GetControllerAt(0);
			cont_confirm = GetControllerAt(1);
			show_pay = GetControllerAt(2);
			level_state = GetControllerAt(3);
			// Indices 0 to 6 are unbound children. This cast works only because the factory
			// already created this child as com_enter during the base call; if com_enter were
			// unregistered it would be a plain GComponent and the cast would throw.
			com_info = (com_enter)GetChildAt(7);
			com_fname = (com_firstname)GetChildAt(8);
			com_lname = (com_lastname)GetChildAt(9);
			text_payhint = (GTextField)GetChildAt(10);
			text_title = (GTextField)GetChildAt(11);
			text_smaill_title = (GTextField)GetChildAt(12);
			nrules = (GTextField)GetChildAt(13);
			com_task = (com_task)GetChildAt(14);
			text_query = (GTextField)GetChildAt(15);
			// Index 16 is skipped, so nrules_2 sits two slots after text_query; inserting or
			// removing a child in the package shifts every later index here.
			nrules_2 = (GTextField)GetChildAt(17);
			text_payhint_2 = (GTextField)GetChildAt(18);
			text_title_2 = (GTextField)GetChildAt(19);
			pb_condi1 = (GProgressBar)GetChildAt(20);
			com_newRecord = (com_newRecord)GetChildAt(21);
			com_pay = (com_info)GetChildAt(22);
			text_smaill_title_2 = (GTextField)GetChildAt(24);
			text_chneedlv = (GTextField)GetChildAt(25);
			text_ch_title = (GTextField)GetChildAt(28);
			text_chdate = (GTextField)GetChildAt(29);
			// Children 30 to 37 are unbound, so text_chdate3 jumps to 38.
			text_chdate3 = (GTextField)GetChildAt(38);
			text_number0 = (GTextField)GetChildAt(39);
			text_number1 = (GTextField)GetChildAt(40);
			text_number2 = (GTextField)GetChildAt(41);
			// btn_watch is cast to btn_pay, a different class from the btn_get buttons that
			// follow, and needs its own registration.
			btn_watch = (btn_pay)GetChildAt(42);
			btn_close = (GButton)GetChildAt(43);
			btn_tab = (btn_get)GetChildAt(44);
			btn_earn = (btn_get)GetChildAt(45);
			btn_chout = (btn_get)GetChildAt(46);
			btn_confirm = (btn_get)GetChildAt(47);
			btn_check_level = (btn_get)GetChildAt(48);
			text_nowch = (GTextField)GetChildAt(51);
			btn_task_watch = (GButton)GetChildAt(52);
			text_cashneedlv = (GTextField)GetChildAt(53);
			text_leveltime = (GTextField)GetChildAt(54);
			lab_lv_need_des = (GTextField)GetChildAt(56);
			btn_watchad = (GButton)GetChildAt(57);
			com_chlevel = (cash_levelcom)GetChildAt(60);
			// A GGroup is an entry in the child list like any other object, so it takes an index
			// of its own and counts when later indices are worked out.
			group_ = (GGroup)GetChildAt(61);
			lab_mn = (GTextField)GetChildAt(65);
			text_rate1 = (GTextField)GetChildAt(68);
			list_kicket = (GList)GetChildAt(70);
			lab_mn2 = (GTextField)GetChildAt(75);
			text_rate = (GTextField)GetChildAt(78);
			lab_ticket = (GTextField)GetChildAt(83);
			lab_code = (GTextField)GetChildAt(85);
			btn_copy = (btn_code)GetChildAt(86);
			btn_contact_us = (btn_code)GetChildAt(87);
			btn_back = (GButton)GetChildAt(91);
			lab_ads = (GTextField)GetChildAt(94);
			btn_inline_ok = (btn_get)GetChildAt(95);
			text_condi1 = (GRichTextField)GetChildAt(96);
			text_ch_number = (GRichTextField)GetChildAt(97);
			// Transitions use a separate index from children and controllers; 0 is the first
			// transition defined on the component.
			t0 = GetTransitionAt(0);
		}
	}

	/// <summary>
	/// Record row exposing seven text fields at positions 2 to 4 and 8 to 11; the other children
	/// stay unbound.
	/// </summary>
	public class com_cord : GComponent
	{
		public GTextField text_amt;
		public GTextField text_payer;
		public GTextField text_name;
		public GTextField email_text;
		public GTextField time_text;
		public GTextField number_text;
		public GTextField status_text_0;

		public const string URL = "ui://md8tkwlzmeh8c";

		public static com_cord CreateInstance()
		{
			return (com_cord)UIPackage.CreateObject("tixian", "com_cord");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			text_amt = (GTextField)GetChildAt(2);
			text_payer = (GTextField)GetChildAt(3);
			text_name = (GTextField)GetChildAt(4);
			email_text = (GTextField)GetChildAt(8);
			time_text = (GTextField)GetChildAt(9);
			number_text = (GTextField)GetChildAt(10);
			status_text_0 = (GTextField)GetChildAt(11);
		}
	}

	/// <summary>
	/// Variant of com_cord that adds loader_logo and status_text_1. Its first three text fields sit
	/// one position higher than in com_cord, and the fields after the loader sit two higher (for
	/// example, email_text moves from 8 to 10).
	/// </summary>
	public class com_cord_new : GComponent
	{
		public GTextField text_amt;
		public GTextField text_payer;
		public GTextField text_name;
		public GLoader loader_logo;
		public GTextField email_text;
		public GTextField time_text;
		public GTextField number_text;
		public GTextField status_text_0;
		public GTextField status_text_1;

		public const string URL = "ui://md8tkwlz933h61";

		public static com_cord_new CreateInstance()
		{
			return (com_cord_new)UIPackage.CreateObject("tixian", "com_cord_new");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			text_amt = (GTextField)GetChildAt(3);
			text_payer = (GTextField)GetChildAt(4);
			text_name = (GTextField)GetChildAt(5);
			loader_logo = (GLoader)GetChildAt(6);
			email_text = (GTextField)GetChildAt(10);
			time_text = (GTextField)GetChildAt(11);
			number_text = (GTextField)GetChildAt(12);
			status_text_0 = (GTextField)GetChildAt(13);
			status_text_1 = (GTextField)GetChildAt(14);
		}
	}

	/// <summary>
	/// Wrapper holding one text input at index 2, so the two children before it are left unbound;
	/// both large panels here cast a child to this type.
	/// </summary>
	public class com_enter : GComponent
	{
		public GTextInput enter_email;

		public const string URL = "ui://md8tkwlzdeiw1k";

		public static com_enter CreateInstance()
		{
			return (com_enter)UIPackage.CreateObject("tixian", "com_enter");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			enter_email = (GTextInput)GetChildAt(2);
		}
	}

	/// <summary>
	/// Same shape as com_lastname: a single GTextInput at index 1 after one unbound child.
	/// </summary>
	public class com_firstname : GComponent
	{
		public GTextInput enter_fname;

		public const string URL = "ui://md8tkwlzdeiw1j";

		public static com_firstname CreateInstance()
		{
			return (com_firstname)UIPackage.CreateObject("tixian", "com_firstname");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			enter_fname = (GTextInput)GetChildAt(1);
		}
	}

	/// <summary>
	/// Binds its first four children in order; btn_change and head are plain GButtons, so they need
	/// no registration of their own.
	/// </summary>
	public class com_info : GComponent
	{
		public GTextField text_name;
		public GTextField text_email;
		public GButton btn_change;
		public GButton head;

		public const string URL = "ui://md8tkwlzif1eb";

		public static com_info CreateInstance()
		{
			return (com_info)UIPackage.CreateObject("tixian", "com_info");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			text_name = (GTextField)GetChildAt(0);
			text_email = (GTextField)GetChildAt(1);
			btn_change = (GButton)GetChildAt(2);
			head = (GButton)GetChildAt(3);
		}
	}

	public class com_lastname : GComponent
	{
		public GTextInput enter_lname;

		public const string URL = "ui://md8tkwlzdeiw1i";

		public static com_lastname CreateInstance()
		{
			return (com_lastname)UIPackage.CreateObject("tixian", "com_lastname");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			enter_lname = (GTextInput)GetChildAt(1);
		}
	}

	/// <summary>
	/// Composite of a com_rank at index 0 and a com_cord at index 1; creating it needs both types
	/// registered, because the casts run as it is built.
	/// </summary>
	public class com_newRecord : GComponent
	{
		public com_rank com_rank;
		public com_cord com_cord;

		public const string URL = "ui://md8tkwlzqgv24k";

		public static com_newRecord CreateInstance()
		{
			return (com_newRecord)UIPackage.CreateObject("tixian", "com_newRecord");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			com_rank = (com_rank)GetChildAt(0);
			com_cord = (com_cord)GetChildAt(1);
		}
	}

	/// <summary>
	/// Three controllers and six text fields; the first two children are unbound, so the text
	/// fields run from index 2 to 7 in a row.
	/// </summary>
	public class com_rank : GComponent
	{
		public Controller content1;
		public Controller content2;
		public Controller content3;
		public GTextField lab_title_des;
		public GTextField text_ranks;
		public GTextField lab_rank_tips;
		public GTextField text_rank1;
		public GTextField text_rank2;
		public GTextField text_rank3;

		public const string URL = "ui://md8tkwlzqgv24f";

		public static com_rank CreateInstance()
		{
			return (com_rank)UIPackage.CreateObject("tixian", "com_rank");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			content1 = GetControllerAt(0);
			content2 = GetControllerAt(1);
			content3 = GetControllerAt(2);
			lab_title_des = (GTextField)GetChildAt(2);
			text_ranks = (GTextField)GetChildAt(3);
			lab_rank_tips = (GTextField)GetChildAt(4);
			text_rank1 = (GTextField)GetChildAt(5);
			text_rank2 = (GTextField)GetChildAt(6);
			text_rank3 = (GTextField)GetChildAt(7);
		}
	}

	/// <summary>
	/// closeButton is cast only to GComponent, so only GComponent members are reachable through
	/// this field, even if the child is a button.
	/// </summary>
	public class com_record : GComponent
	{
		public Controller cont_show;
		public GList list_record;
		public GButton btn_help;
		public GTextField text_title;
		public GComponent closeButton;

		public const string URL = "ui://md8tkwlzw3axa";

		public static com_record CreateInstance()
		{
			return (com_record)UIPackage.CreateObject("tixian", "com_record");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			cont_show = GetControllerAt(0);
			list_record = (GList)GetChildAt(1);
			btn_help = (GButton)GetChildAt(3);
			text_title = (GTextField)GetChildAt(4);
			closeButton = (GComponent)GetChildAt(5);
		}
	}

	/// <summary>
	/// Uses the same field names as the code section of com_confirm and com_saveingpot, but each
	/// class reads its own child list, so the indices here don't carry over to the others.
	/// </summary>
	public class com_redeem_code : GComponent
	{
		public GTextField text_title;
		public GButton btn_close1;
		public GTextField lab_mn2;
		public GTextField text_rate;
		public GTextField lab_ticket;
		public GTextField lab_code;
		public btn_code btn_copy;
		public btn_code btn_contact_us;
		public GButton btn_back;

		public const string URL = "ui://md8tkwlzrftfel";

		public static com_redeem_code CreateInstance()
		{
			return (com_redeem_code)UIPackage.CreateObject("tixian", "com_redeem_code");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			text_title = (GTextField)GetChildAt(1);
			btn_close1 = (GButton)GetChildAt(2);
			lab_mn2 = (GTextField)GetChildAt(6);
			text_rate = (GTextField)GetChildAt(9);
			lab_ticket = (GTextField)GetChildAt(14);
			lab_code = (GTextField)GetChildAt(16);
			btn_copy = (btn_code)GetChildAt(17);
			btn_contact_us = (btn_code)GetChildAt(18);
			btn_back = (GButton)GetChildAt(22);
		}
	}

	/// <summary>
	/// Binds only the child at index 1 as closeButton, typed as a plain GComponent.
	/// </summary>
	public class com_regulation : GComponent
	{
		public GComponent closeButton;

		public const string URL = "ui://md8tkwlzghqt2";

		public static com_regulation CreateInstance()
		{
			return (com_regulation)UIPackage.CreateObject("tixian", "com_regulation");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			closeButton = (GComponent)GetChildAt(1);
		}
	}

	/// <summary>
	/// Second large panel, with two controllers and forty-four children and no transition. Like
	/// com_confirm it nests com_enter, com_firstname, com_lastname, com_info, com_task and
	/// com_newRecord, and it also holds a com_broadcast, so all of these must be registered before
	/// it is created.
	/// </summary>
	public class com_saveingpot : GComponent
	{
		public Controller type;
		public Controller cont_confirm;
		public GGraph ani_potparent;
		public GTextField text_remaintime;
		public GProgressBar progress_ch;
		public GTextField text_chprogress;
		public GTextField text_nowch;
		public GTextField text_ad;
		public GTextField text_pay;
		public GButton btn_ch;
		public GTextField text_lose;
		public btn_confirm btn_confirm;
		public GTextField text_title;
		public GTextField text_query;
		public GTextField text_payhint;
		public btn_top btn_level0;
		public btn_top btn_level1;
		public btn_top btn_level2;
		public GGroup group_;
		public GTextField text_title_2;
		public GTextField text_smaill_title;
		public com_enter com_info;
		public com_firstname com_fname;
		public com_lastname com_lname;
		public com_info com_pay;
		public GTextField text_smaill_title_2;
		public GTextField text_ch;
		public GTextField text_account;
		public com_task com_task;
		public com_newRecord com_newRecord;
		public btn_pay btn_watch;
		public GImage card_;
		public GTextField lab_mn;
		public GTextField text_rate1;
		public GList list_kicket;
		public GTextField lab_mn2;
		public GTextField text_rate;
		public GTextField lab_ticket;
		public GTextField lab_code;
		public btn_code btn_copy;
		public btn_code btn_contact_us;
		public GButton btn_back;
		public GButton btn_task_watch;
		public btn_get btn_inline_ok;
		public com_broadcast broad;
		public GButton btn_close;

		public const string URL = "ui://md8tkwlzupx71p";

		public static com_saveingpot CreateInstance()
		{
			return (com_saveingpot)UIPackage.CreateObject("tixian", "com_saveingpot");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			type = GetControllerAt(0);
			cont_confirm = GetControllerAt(1);
			ani_potparent = (GGraph)GetChildAt(0);
			text_remaintime = (GTextField)GetChildAt(3);
			progress_ch = (GProgressBar)GetChildAt(4);
			text_chprogress = (GTextField)GetChildAt(5);
			text_nowch = (GTextField)GetChildAt(6);
			text_ad = (GTextField)GetChildAt(8);
			text_pay = (GTextField)GetChildAt(9);
			btn_ch = (GButton)GetChildAt(10);
			text_lose = (GTextField)GetChildAt(11);
			// btn_confirm here is a field whose type is also named btn_confirm; the type comes
			// from a literal URL registration in BindAll.
			btn_confirm = (btn_confirm)GetChildAt(14);
			text_title = (GTextField)GetChildAt(15);
			text_query = (GTextField)GetChildAt(19);
			text_payhint = (GTextField)GetChildAt(20);
			btn_level0 = (btn_top)GetChildAt(21);
			btn_level1 = (btn_top)GetChildAt(22);
			btn_level2 = (btn_top)GetChildAt(23);
			group_ = (GGroup)GetChildAt(24);
			text_title_2 = (GTextField)GetChildAt(25);
			text_smaill_title = (GTextField)GetChildAt(26);
			// As in com_confirm, the field com_info holds a com_enter and com_pay holds a
			// com_info.
			com_info = (com_enter)GetChildAt(27);
			com_fname = (com_firstname)GetChildAt(28);
			com_lname = (com_lastname)GetChildAt(29);
			com_pay = (com_info)GetChildAt(30);
			text_smaill_title_2 = (GTextField)GetChildAt(31);
			text_ch = (GTextField)GetChildAt(34);
			text_account = (GTextField)GetChildAt(35);
			com_task = (com_task)GetChildAt(38);
			com_newRecord = (com_newRecord)GetChildAt(39);
			btn_watch = (btn_pay)GetChildAt(40);
			card_ = (GImage)GetChildAt(42);
			lab_mn = (GTextField)GetChildAt(45);
			text_rate1 = (GTextField)GetChildAt(47);
			list_kicket = (GList)GetChildAt(51);
			lab_mn2 = (GTextField)GetChildAt(55);
			text_rate = (GTextField)GetChildAt(57);
			lab_ticket = (GTextField)GetChildAt(62);
			lab_code = (GTextField)GetChildAt(64);
			btn_copy = (btn_code)GetChildAt(65);
			btn_contact_us = (btn_code)GetChildAt(66);
			btn_back = (GButton)GetChildAt(70);
			btn_task_watch = (GButton)GetChildAt(75);
			btn_inline_ok = (btn_get)GetChildAt(76);
			broad = (com_broadcast)GetChildAt(77);
			btn_close = (GButton)GetChildAt(78);
		}
	}

	/// <summary>
	/// cont_process is the only controller; text_payer jumps to index 16, so children 8 to 15 are
	/// unbound.
	/// </summary>
	public class com_task : GComponent
	{
		public Controller cont_process;
		public GTextField text_orderid;
		public GTextField text_task_title;
		public GTextField text_ads;
		public GTextField text_task;
		public GTextField text_payer;

		public const string URL = "ui://md8tkwlzes171x";

		public static com_task CreateInstance()
		{
			return (com_task)UIPackage.CreateObject("tixian", "com_task");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			cont_process = GetControllerAt(0);
			text_orderid = (GTextField)GetChildAt(4);
			text_task_title = (GTextField)GetChildAt(5);
			text_ads = (GTextField)GetChildAt(6);
			text_task = (GTextField)GetChildAt(7);
			text_payer = (GTextField)GetChildAt(16);
		}
	}

	/// <summary>
	/// lab_num and btn_claim sit at 4 and 5; btn_claim is cast to btn_kicket, which BindAll
	/// registers by a literal URL.
	/// </summary>
	public class com_ticket_item : GComponent
	{
		public GTextField lab_num;
		public btn_kicket btn_claim;

		public const string URL = "ui://md8tkwlztivmee";

		public static com_ticket_item CreateInstance()
		{
			return (com_ticket_item)UIPackage.CreateObject("tixian", "com_ticket_item");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			lab_num = (GTextField)GetChildAt(4);
			btn_claim = (btn_kicket)GetChildAt(5);
		}
	}

	/// <summary>
	/// Extends GButton rather than GComponent, so the base call sets up button behaviour before the
	/// controller and the four children are bound.
	/// </summary>
	public class level_btn : GButton
	{
		public Controller btn_state;
		public GTextField text_level0;
		public GTextField text_level1;
		public GTextField text_level2;
		public GImage img_check;

		public const string URL = "ui://md8tkwlzfzz843";

		public static level_btn CreateInstance()
		{
			return (level_btn)UIPackage.CreateObject("tixian", "level_btn");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			btn_state = GetControllerAt(0);
			text_level0 = (GTextField)GetChildAt(3);
			text_level1 = (GTextField)GetChildAt(4);
			text_level2 = (GTextField)GetChildAt(5);
			img_check = (GImage)GetChildAt(8);
		}
	}

	public class tixianBinder
	{
		/// <summary>
		/// Each call maps a package item URL to the class the factory should create for it. Call
		/// this once before any tixian component is created; objects built before registration stay
		/// plain types. Nothing is created during registration, so the order of the calls doesn't
		/// matter.
		/// </summary>
		public static void BindAll()
		{
			global::FairyGUI.UIObjectFactory.SetPackageItemExtension(FGUI.tixian.com_cord_new.URL, typeof(com_cord_new));
			// An entry given a string literal instead of a URL constant works the same way, but
			// the string must match the package item exactly, or that item falls back to the
			// default type.
			global::FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://md8tkwlzcphly", typeof(btn_get));
			global::FairyGUI.UIObjectFactory.SetPackageItemExtension(FGUI.tixian.com_lastname.URL, typeof(com_lastname));
			global::FairyGUI.UIObjectFactory.SetPackageItemExtension(FGUI.tixian.com_firstname.URL, typeof(com_firstname));
			global::FairyGUI.UIObjectFactory.SetPackageItemExtension(FGUI.tixian.com_enter.URL, typeof(com_enter));
			global::FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://md8tkwlzdeiw1s", typeof(btn_edit));
			global::FairyGUI.UIObjectFactory.SetPackageItemExtension(FGUI.tixian.com_task.URL, typeof(com_task));
			global::FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://md8tkwlzfzz842", typeof(cash_levelcom));
			global::FairyGUI.UIObjectFactory.SetPackageItemExtension(FGUI.tixian.level_btn.URL, typeof(level_btn));
			global::FairyGUI.UIObjectFactory.SetPackageItemExtension(FGUI.tixian.com_regulation.URL, typeof(com_regulation));
			global::FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://md8tkwlzgismek", typeof(com_broadcast));
			global::FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://md8tkwlzheqb2k", typeof(btn_pay));
			global::FairyGUI.UIObjectFactory.SetPackageItemExtension(FGUI.tixian.com_info.URL, typeof(com_info));
			global::FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://md8tkwlzlsax1y", typeof(btn_confirm));
			global::FairyGUI.UIObjectFactory.SetPackageItemExtension(FGUI.tixian.com_cord.URL, typeof(com_cord));
			global::FairyGUI.UIObjectFactory.SetPackageItemExtension(FGUI.tixian.com_rank.URL, typeof(com_rank));
			global::FairyGUI.UIObjectFactory.SetPackageItemExtension(FGUI.tixian.com_newRecord.URL, typeof(com_newRecord));
			global::FairyGUI.UIObjectFactory.SetPackageItemExtension(FGUI.tixian.com_redeem_code.URL, typeof(com_redeem_code));
			global::FairyGUI.UIObjectFactory.SetPackageItemExtension(FGUI.tixian.com_ticket_item.URL, typeof(com_ticket_item));
			global::FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://md8tkwlztivmef", typeof(btn_kicket));
			global::FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://md8tkwlztivmeg", typeof(btn_code));
			global::FairyGUI.UIObjectFactory.SetPackageItemExtension(FGUI.tixian.com_saveingpot.URL, typeof(com_saveingpot));
			global::FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://md8tkwlzupx71r", typeof(btn_top));
			global::FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://md8tkwlzupx71u", typeof(btn_getcash));
			global::FairyGUI.UIObjectFactory.SetPackageItemExtension(FGUI.tixian.com_confirm.URL, typeof(com_confirm));
			global::FairyGUI.UIObjectFactory.SetPackageItemExtension(FGUI.tixian.com_record.URL, typeof(com_record));
		}
	}
}
