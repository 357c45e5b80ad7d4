#pragma warning disable 1591

namespace XBSlink.Android {
	
	
	/// <summary>
	///  Fake class to trick XA designer.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	[System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	public partial class Resource {
		public partial class Attribute {
			private Attribute() {
			}
		}
		
		public partial class Color {
			// aapt resource value: 0x7f050002
			public const int cellback = 2131034114;
			
			// aapt resource value: 0x7f050004
			public const int fontdescription = 2131034116;
			
			// aapt resource value: 0x7f050003
			public const int fonttittle = 2131034115;
			
			// aapt resource value: 0x7f050001
			public const int selected = 2131034113;
			
			// aapt resource value: 0x7f050000
			public const int selection = 2131034112;
			
			private Color() {
			}
		}
		
		public partial class Drawable {
			// aapt resource value: 0x7f020022
			public const int config = 2130837538;
			
			// aapt resource value: 0x7f020000
			public const int CustomSelector = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int disconnect = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int email = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int email_go = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int email_open = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int ic_dialog_edit = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int ic_menu_add = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int ic_menu_allfriends = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int ic_menu_chat = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int ic_menu_close_clear_cancel = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int ic_menu_copy = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int ic_menu_end_conversation = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int ic_menu_exit = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int ic_menu_filter = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int ic_menu_help = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int ic_menu_log = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int ic_menu_pm = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int ic_menu_preferences = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int ic_menu_refresh = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int ic_menu_save = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int ic_menu_search = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int ic_menu_stop = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int ic_menu_user = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int ic_tab_artists_grey = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int ic_tab_artists_white = 2130837528;
			
			// aapt resource value: 0x7f020023
			public const int ic_tab_chat = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int ic_tab_main = 2130837540;
			
			// aapt resource value: 0x7f020025
			public const int ic_tab_pm = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int ic_tab_users = 2130837542;
			
			// aapt resource value: 0x7f020019
			public const int Icon = 2130837529;
			
			// aapt resource value: 0x7f020027
			public const int icon = 2130837543;
			
			// aapt resource value: 0x7f02001a
			public const int Icon2 = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int icon_key = 2130837531;
			
			// aapt resource value: 0x7f020028
			public const int info = 2130837544;
			
			// aapt resource value: 0x7f020029
			public const int log = 2130837545;
			
			// aapt resource value: 0x7f02001c
			public const int more = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int overflow = 2130837533;
			
			// aapt resource value: 0x7f02002a
			public const int proflie = 2130837546;
			
			// aapt resource value: 0x7f02001e
			public const int reconnect = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int tick = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int userlist_disabled = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int userlist_enabled = 2130837537;
			
			private Drawable() {
			}
		}
		
		public partial class Id {
			// aapt resource value: 0x7f070005
			public const int CCloudViewDescription = 2131165189;
			
			// aapt resource value: 0x7f070006
			public const int CCloudViewImage = 2131165190;
			
			// aapt resource value: 0x7f070003
			public const int CCloudViewLinearLayout = 2131165187;
			
			// aapt resource value: 0x7f070004
			public const int CCloudViewTittle = 2131165188;
			
			// aapt resource value: 0x7f07000b
			public const int CloudViewCloudDescription = 2131165195;
			
			// aapt resource value: 0x7f07000a
			public const int CloudViewCloudName = 2131165194;
			
			// aapt resource value: 0x7f070007
			public const int CloudViewContainer = 2131165191;
			
			// aapt resource value: 0x7f070008
			public const int CloudViewImage = 2131165192;
			
			// aapt resource value: 0x7f070009
			public const int CloudViewLinearText = 2131165193;
			
			// aapt resource value: 0x7f070021
			public const int LstCloudsList = 2131165217;
			
			// aapt resource value: 0x7f070023
			public const int LstPMList = 2131165219;
			
			// aapt resource value: 0x7f070032
			public const int LstUsersList = 2131165234;
			
			// aapt resource value: 0x7f07003a
			public const int PMViewDescription = 2131165242;
			
			// aapt resource value: 0x7f07003b
			public const int PMViewImage = 2131165243;
			
			// aapt resource value: 0x7f070038
			public const int PMViewLinearLayout = 2131165240;
			
			// aapt resource value: 0x7f070039
			public const int PMViewTittle = 2131165241;
			
			// aapt resource value: 0x7f07004b
			public const int USER_ROW_IMAGE = 2131165259;
			
			// aapt resource value: 0x7f07004c
			public const int USER_ROW_TEXT = 2131165260;
			
			// aapt resource value: 0x7f070047
			public const int UsersViewDescription = 2131165255;
			
			// aapt resource value: 0x7f070048
			public const int UsersViewImage = 2131165256;
			
			// aapt resource value: 0x7f070045
			public const int UsersViewLinearLayout = 2131165253;
			
			// aapt resource value: 0x7f070046
			public const int UsersViewTittle = 2131165254;
			
			// aapt resource value: 0x7f070049
			public const int btnChatMessage = 2131165257;
			
			// aapt resource value: 0x7f070012
			public const int btnChatSend = 2131165202;
			
			// aapt resource value: 0x7f07001e
			public const int btnCloudsAdd = 2131165214;
			
			// aapt resource value: 0x7f07001f
			public const int btnCloudsRefresh = 2131165215;
			
			// aapt resource value: 0x7f07003f
			public const int btnConnectCloud = 2131165247;
			
			// aapt resource value: 0x7f070044
			public const int btnExit = 2131165252;
			
			// aapt resource value: 0x7f07003e
			public const int btnGetClouds = 2131165246;
			
			// aapt resource value: 0x7f070041
			public const int btnLeaveCloud = 2131165249;
			
			// aapt resource value: 0x7f070035
			public const int btnPMSend = 2131165237;
			
			// aapt resource value: 0x7f070043
			public const int btnSendChat = 2131165251;
			
			// aapt resource value: 0x7f070042
			public const int btnSendPM = 2131165250;
			
			// aapt resource value: 0x7f070024
			public const int btnSettingsEngine = 2131165220;
			
			// aapt resource value: 0x7f070030
			public const int btnSettingsSave = 2131165232;
			
			// aapt resource value: 0x7f07003c
			public const int btnStart = 2131165244;
			
			// aapt resource value: 0x7f07003d
			public const int btnStop = 2131165245;
			
			// aapt resource value: 0x7f070036
			public const int chatPMScrollView = 2131165238;
			
			// aapt resource value: 0x7f070013
			public const int chat_ScrollView = 2131165203;
			
			// aapt resource value: 0x7f07000f
			public const int chkChatLogScrollToCarret = 2131165199;
			
			// aapt resource value: 0x7f07004a
			public const int chkChatLogScrollToCarret1 = 2131165258;
			
			// aapt resource value: 0x7f070033
			public const int chkPMChatScrollToCarret = 2131165235;
			
			// aapt resource value: 0x7f070029
			public const int chkSettingsJoinLeave = 2131165225;
			
			// aapt resource value: 0x7f070028
			public const int chkSettingsPlayNewMessage = 2131165224;
			
			// aapt resource value: 0x7f07000c
			public const int chkTabLogScrolltoCarret = 2131165196;
			
			// aapt resource value: 0x7f07002c
			public const int lblSettingsCloudServerHost = 2131165228;
			
			// aapt resource value: 0x7f07002e
			public const int lblSettingsCloudServerPort = 2131165230;
			
			// aapt resource value: 0x7f070026
			public const int lblSettingsNickName = 2131165222;
			
			// aapt resource value: 0x7f070016
			public const int lblTabCloudsCloudname = 2131165206;
			
			// aapt resource value: 0x7f070017
			public const int lblTabCloudsMax = 2131165207;
			
			// aapt resource value: 0x7f070018
			public const int lblTabCloudsPassword = 2131165208;
			
			// aapt resource value: 0x7f070019
			public const int linearLayout1 = 2131165209;
			
			// aapt resource value: 0x7f070015
			public const int linearLayout2 = 2131165205;
			
			// aapt resource value: 0x7f07001d
			public const int linearLayout3 = 2131165213;
			
			// aapt resource value: 0x7f070010
			public const int relativeLayout1 = 2131165200;
			
			// aapt resource value: 0x7f07000d
			public const int scrollLogGeneral = 2131165197;
			
			// aapt resource value: 0x7f070025
			public const int scrollSettingsGeneral = 2131165221;
			
			// aapt resource value: 0x7f070002
			public const int textView1 = 2131165186;
			
			// aapt resource value: 0x7f07002a
			public const int textView2 = 2131165226;
			
			// aapt resource value: 0x7f070000
			public const int textView3 = 2131165184;
			
			// aapt resource value: 0x7f070001
			public const int textView4 = 2131165185;
			
			// aapt resource value: 0x7f070014
			public const int txtChatGeneral = 2131165204;
			
			// aapt resource value: 0x7f070011
			public const int txtChatMessage = 2131165201;
			
			// aapt resource value: 0x7f070040
			public const int txtCloud = 2131165248;
			
			// aapt resource value: 0x7f070020
			public const int txtCloudsCount = 2131165216;
			
			// aapt resource value: 0x7f07001c
			public const int txtCloudsMax = 2131165212;
			
			// aapt resource value: 0x7f07001a
			public const int txtCloudsName = 2131165210;
			
			// aapt resource value: 0x7f07001b
			public const int txtCloudsPassword = 2131165211;
			
			// aapt resource value: 0x7f07000e
			public const int txtLogGeneral = 2131165198;
			
			// aapt resource value: 0x7f070022
			public const int txtPMCount = 2131165218;
			
			// aapt resource value: 0x7f070037
			public const int txtPMGeneral = 2131165239;
			
			// aapt resource value: 0x7f070034
			public const int txtPMMessage = 2131165236;
			
			// aapt resource value: 0x7f07002d
			public const int txtSettingsCloudServerHost = 2131165229;
			
			// aapt resource value: 0x7f07002f
			public const int txtSettingsCloudServerPort = 2131165231;
			
			// aapt resource value: 0x7f07002b
			public const int txtSettingsIPInternalServer = 2131165227;
			
			// aapt resource value: 0x7f070027
			public const int txtSettingsNickName = 2131165223;
			
			// aapt resource value: 0x7f070031
			public const int txtUsersCount = 2131165233;
			
			private Id() {
			}
		}
		
		public partial class Layout {
			// aapt resource value: 0x7f030000
			public const int About = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int CloudView = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int CustomListItem = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int Log = 2130903043;
			
			// aapt resource value: 0x7f03000e
			public const int Main = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int MainChat = 2130903055;
			
			// aapt resource value: 0x7f030004
			public const int MainTab = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int MainTabChat = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int MainTabClouds = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int MainTabPM = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int MainTabSettings = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int MainTabUsers = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int PMChat = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int PMView = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int TestButtons = 2130903052;
			
			// aapt resource value: 0x7f030010
			public const int UserListItem = 2130903056;
			
			// aapt resource value: 0x7f03000d
			public const int UsersView = 2130903053;
			
			private Layout() {
			}
		}
		
		public partial class Raw {
			// aapt resource value: 0x7f040000
			public const int incoming_chat_msg = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int new_node = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int node_left = 2130968578;
			
			private Raw() {
			}
		}
		
		public partial class String {
			// aapt resource value: 0x7f060001
			public const int ApplicationName = 2131099649;
			
			// aapt resource value: 0x7f060000
			public const int Hello = 2131099648;
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591
