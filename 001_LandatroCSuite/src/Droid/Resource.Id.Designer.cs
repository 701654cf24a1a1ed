#pragma warning disable 1591

namespace Landatro.CSuite.Droid {
	public partial class Resource {
		public partial class Id {
			public const int ALT = 2131623997;
			
			public const int Attatchment = 2131624781;
			
			public const int BroadcastcontactsList = 2131624120;
			
			public const int Broadcastinfo = 2131624447;
			
			public const int CTRL = 2131623998;
			
			public const int Dayslayout = 2131624318;
			
			public const int Emoji_GridView = 2131624488;
			
			public const int FUNCTION = 2131623999;
			
			public const int Favourite = 2131624782;
			
			public const int FileTrackMembersList = 2131624188;
			
			public const int Idforgotpwdview = 2131624193;
			
			public const int META = 2131624000;
			
			public const int NotesLabel = 2131624234;
			
			public const int NotesText = 2131624235;
			
			public const int NotesText1 = 2131624239;
			
			public const int Profilelayout = 2131624278;
			
			public const int SHIFT = 2131624001;
			
			public const int SYM = 2131624002;
			
			public const int Searchlayout = 2131624117;
			
			public const int SelectStatus = 2131624129;
			
			public const int ViewTabs = 2131624169;
			
			public const int accountdetail = 2131624410;
			
			public const int acntlistview = 2131624115;
			
			public const int action0 = 2131624669;
			
			public const int actionBarLayout = 2131624510;
			
			public const int action_bar = 2131624099;
			
			public const int action_bar_activity_content = 2131623937;
			
			public const int action_bar_container = 2131624098;
			
			public const int action_bar_root = 2131624094;
			
			public const int action_bar_spinner = 2131623938;
			
			public const int action_bar_subtitle = 2131624066;
			
			public const int action_bar_title = 2131624065;
			
			public const int action_container = 2131624666;
			
			public const int action_context_bar = 2131624100;
			
			public const int action_divider = 2131624673;
			
			public const int action_image = 2131624667;
			
			public const int action_menu_divider = 2131623939;
			
			public const int action_menu_presenter = 2131623940;
			
			public const int action_mode_bar = 2131624096;
			
			public const int action_mode_bar_stub = 2131624095;
			
			public const int action_mode_close_button = 2131624067;
			
			public const int action_search = 2131624787;
			
			public const int action_text = 2131624668;
			
			public const int actions = 2131624681;
			
			public const int activity_chooser_view_content = 2131624068;
			
			public const int @add = 2131623986;
			
			public const int addUser = 2131624475;
			
			public const int addcall = 2131624416;
			
			public const int adjust_height = 2131623970;
			
			public const int adjust_width = 2131623971;
			
			public const int alertTitle = 2131624087;
			
			public const int all = 2131624028;
			
			public const int always = 2131624003;
			
			public const int annotation = 2131624378;
			
			public const int annotbutton = 2131624394;
			
			public const int appbar = 2131624138;
			
			public const int appimg = 2131624172;
			
			public const int arrow = 2131624042;
			
			public const int arrowbutton = 2131624720;
			
			public const int @async = 2131624032;
			
			public const int audPBar = 2131624592;
			
			public const int audiolayout = 2131624588;
			
			public const int audiomainlayout = 2131624583;
			
			public const int auto = 2131623975;
			
			public const int backBtnGrid = 2131624433;
			
			public const int backButton = 2131624257;
			
			public const int backButtonGrid = 2131624434;
			
			public const int backButtonSeparator = 2131624377;
			
			public const int backButtonannotation = 2131624376;
			
			public const int backButtonselected = 2131624480;
			
			public const int backToParentButton = 2131624384;
			
			public const int backseparator = 2131624424;
			
			public const int ball = 2131624051;
			
			public const int battery = 2131624052;
			
			public const int beginning = 2131623994;
			
			public const int blocking = 2131624033;
			
			public const int bookmarkBackButton = 2131624387;
			
			public const int bookmarkButton = 2131624757;
			
			public const int bookmarkTitle = 2131624386;
			
			public const int bookmarkView = 2131624388;
			
			public const int bottom = 2131624008;
			
			public const int bottomBar = 2131624733;
			
			public const int bottomRight = 2131624038;
			
			public const int bottomToolbar = 2131624542;
			
			public const int bottomcustom = 2131624393;
			
			public const int bottomlayout = 2131624688;
			
			public const int box = 2131624053;
			
			public const int broadcastimg = 2131624597;
			
			public const int btnAddcontact = 2131624302;
			
			public const int btnCancel = 2131624403;
			
			public const int btnGifPlay = 2131624184;
			
			public const int btnLayout = 2131624211;
			
			public const int btnMenuNext = 2131624374;
			
			public const int btnOk = 2131624404;
			
			public const int btn_EndCall = 2131624422;
			
			public const int btn_SendLocation = 2131624231;
			
			public const int btn_add_acnt = 2131624220;
			
			public const int btn_bcedit = 2131624203;
			
			public const int btn_continue = 2131624543;
			
			public const int btn_delectelist = 2131624204;
			
			public const int btn_discard = 2131624213;
			
			public const int btn_endcall = 2131624476;
			
			public const int btn_login = 2131624218;
			
			public const int btn_resend = 2131624568;
			
			public const int btn_save = 2131624212;
			
			public const int btn_sign_save = 2131624341;
			
			public const int btn_signin = 2131624561;
			
			public const int btn_submit = 2131624137;
			
			public const int btn_switch_acnt = 2131624219;
			
			public const int btn_validate = 2131624567;
			
			public const int btncancel = 2131624187;
			
			public const int btncloud = 2131624175;
			
			public const int btnenterprise = 2131624177;
			
			public const int btnfinguresign = 2131624347;
			
			public const int btnforgotpassword = 2131624229;
			
			public const int btnlayout = 2131624412;
			
			public const int btnlayoutspeker = 2131624418;
			
			public const int btnprivacy = 2131624541;
			
			public const int btnresendpassword = 2131624560;
			
			public const int btnsend = 2131624186;
			
			public const int btnstarted = 2131624571;
			
			public const int btnsubmit = 2131624556;
			
			public const int btntakephoto = 2131624344;
			
			public const int btnterms = 2131624538;
			
			public const int buttonPanel = 2131624074;
			
			public const int buttonsLayour = 2131624202;
			
			public const int buttonselected = 2131624435;
			
			public const int call = 2131624125;
			
			public const int callDuration = 2131624399;
			
			public const int callRatingEnableSwitch = 2131624293;
			
			public const int callTime = 2131624397;
			
			public const int callduration = 2131624411;
			
			public const int calltype = 2131624396;
			
			public const int calltypeimage = 2131624395;
			
			public const int cancel = 2131624609;
			
			public const int cancelButton = 2131624729;
			
			public const int cancel_action = 2131624670;
			
			public const int cbrating = 2131624401;
			
			public const int center = 2131624015;
			
			public const int center_horizontal = 2131624016;
			
			public const int center_vertical = 2131624017;
			
			public const int chat = 2131624124;
			
			public const int checkbox = 2131624090;
			
			public const int @checked = 2131624768;
			
			public const int choosFrequencyCallHistoryLayout = 2131624325;
			
			public const int choosFrequencyFilesLayout = 2131624330;
			
			public const int choosFrequencyMailLayout = 2131624320;
			
			public const int choosFrequencyMsgLayout = 2131624313;
			
			public const int choosFrequencyNotesLayout = 2131624335;
			
			public const int chrono_meter = 2131624162;
			
			public const int chronometer = 2131624678;
			
			public const int circle = 2131624043;
			
			public const int clearButton = 2131624734;
			
			public const int clearSearchResult = 2131624259;
			
			public const int clip_horizontal = 2131624024;
			
			public const int clip_vertical = 2131624025;
			
			public const int collapseActionView = 2131624004;
			
			public const int collapsing_toolbar = 2131624139;
			
			public const int colorbutton = 2131624765;
			
			public const int colorbuttongrid = 2131624764;
			
			public const int colorgrid = 2131624426;
			
			public const int colorgrideditGrid = 2131624484;
			
			public const int colorgridscroll = 2131624425;
			
			public const int colorgridselect = 2131624440;
			
			public const int colorgridselected = 2131624486;
			
			public const int colorgridselectedouter = 2131624485;
			
			public const int colorgridselectouter = 2131624439;
			
			public const int colorpicker = 2131624423;
			
			public const int colorselectorgrid = 2131624438;
			
			public const int commentbutton = 2131624382;
			
			public const int confirmationcode = 2131624562;
			
			public const int contacts_list = 2131624303;
			
			public const int container = 2131624457;
			
			public const int containerview = 2131624168;
			
			public const int contentPanel = 2131624077;
			
			public const int contentview = 2131624546;
			
			public const int contextmenu = 2131624771;
			
			public const int controlLayout = 2131624214;
			
			public const int conversation_overlay = 2131624167;
			
			public const int coordinator = 2131624458;
			
			public const int custom = 2131624084;
			
			public const int customLayout = 2131624436;
			
			public const int customPanel = 2131624083;
			
			public const int dark = 2131623976;
			
			public const int dashboard_overlay = 2131624171;
			
			public const int decor_content_parent = 2131624097;
			
			public const int default_activity_button = 2131624071;
			
			public const int delete = 2131624791;
			
			public const int delete_progress = 2131624724;
			
			public const int deletebtn = 2131624487;
			
			public const int design_bottom_sheet = 2131624460;
			
			public const int design_menu_item_action_area = 2131624467;
			
			public const int design_menu_item_action_area_stub = 2131624466;
			
			public const int design_menu_item_text = 2131624465;
			
			public const int design_navigation_view = 2131624464;
			
			public const int devicesListView = 2131624146;
			
			public const int devices_List = 2131624178;
			
			public const int disableHome = 2131623980;
			
			public const int doneButton = 2131624731;
			
			public const int doubleCircle = 2131624054;
			
			public const int ecg = 2131624055;
			
			public const int ed_callHistoryShredDays = 2131624327;
			
			public const int ed_confirmpassword = 2131624135;
			
			public const int ed_filesShredDays = 2131624332;
			
			public const int ed_first_name = 2131624527;
			
			public const int ed_last_name = 2131624528;
			
			public const int ed_mailShredDays = 2131624322;
			
			public const int ed_message = 2131624156;
			
			public const int ed_msgShredDays = 2131624315;
			
			public const int ed_newpassword = 2131624134;
			
			public const int ed_notesShredDays = 2131624337;
			
			public const int ed_oldpwd = 2131624132;
			
			public const int ed_password = 2131624531;
			
			public const int ed_pwd = 2131624553;
			
			public const int ed_re_password = 2131624532;
			
			public const int ed_reenterpwd = 2131624554;
			
			public const int ed_searcnfriend = 2131624118;
			
			public const int eddomain = 2131624558;
			
			public const int edemail = 2131624226;
			
			public const int edenterotp = 2131624566;
			
			public const int editButton = 2131624483;
			
			public const int edit_groupname = 2131624789;
			
			public const int edit_query = 2131624101;
			
			public const int edittext = 2131624358;
			
			public const int editviewgrid = 2131624482;
			
			public const int edmobilenumber = 2131624565;
			
			public const int edpasscode1 = 2131624272;
			
			public const int edpasscode2 = 2131624273;
			
			public const int edpasscode3 = 2131624274;
			
			public const int edpasscode4 = 2131624275;
			
			public const int edpasscode5 = 2131624276;
			
			public const int edpasscode6 = 2131624277;
			
			public const int edpassword = 2131624228;
			
			public const int edteamname = 2131624225;
			
			public const int edurl = 2131624536;
			
			public const int emailTextView = 2131624444;
			
			public const int emoj_icons = 2131624160;
			
			public const int emoji_layout = 2131624159;
			
			public const int emojicon_icon = 2131624489;
			
			public const int emojicons = 2131624356;
			
			public const int emojilayout = 2131624355;
			
			public const int emojis_backspace = 2131624497;
			
			public const int emojis_pager = 2131624498;
			
			public const int emojis_tab = 2131624490;
			
			public const int emojis_tab_0_recents = 2131624491;
			
			public const int emojis_tab_1_people = 2131624492;
			
			public const int emojis_tab_2_nature = 2131624493;
			
			public const int emojis_tab_3_objects = 2131624494;
			
			public const int emojis_tab_4_cars = 2131624495;
			
			public const int emojis_tab_5_punctuation = 2131624496;
			
			public const int enabledsave = 2131624762;
			
			public const int end = 2131623995;
			
			public const int end_padder = 2131624683;
			
			public const int enterAlways = 2131624010;
			
			public const int enterAlwaysCollapsed = 2131624011;
			
			public const int eraseswitch = 2131624246;
			
			public const int et_NoteName = 2131624233;
			
			public const int exitUntilCollapsed = 2131624012;
			
			public const int expandButton = 2131624385;
			
			public const int expand_activities_button = 2131624069;
			
			public const int expanded_menu = 2131624089;
			
			public const int fab = 2131624548;
			
			public const int file_full_view_toolbar = 2131624189;
			
			public const int file_progress = 2131624517;
			
			public const int fileindprogress = 2131624608;
			
			public const int filelayout = 2131624605;
			
			public const int files_list_view = 2131624545;
			
			public const int files_row_layout = 2131624507;
			
			public const int filetypeImage = 2131624508;
			
			public const int filetypeimg = 2131624607;
			
			public const int fill = 2131624026;
			
			public const int fill_horizontal = 2131624027;
			
			public const int fill_vertical = 2131624018;
			
			public const int firendsList = 2131624201;
			
			public const int @fixed = 2131624030;
			
			public const int flcancellayout = 2131624709;
			
			public const int forever = 2131624034;
			
			public const int formCheckBoxButton = 2131624477;
			
			public const int formContentButton = 2131624625;
			
			public const int formListLayout = 2131624624;
			
			public const int formRadioButton = 2131624478;
			
			public const int formTextButton = 2131624479;
			
			public const int formfieldButton = 2131624526;
			
			public const int frame = 2131624606;
			
			public const int frameLayout1 = 2131624153;
			
			public const int freeText = 2131624044;
			
			public const int friendRecyclerView = 2131624547;
			
			public const int friends_List = 2131624119;
			
			public const int full_view_pager = 2131624190;
			
			public const int gearBox = 2131624056;
			
			public const int ghost_view = 2131623946;
			
			public const int gifImageView = 2131624521;
			
			public const int gifimage = 2131624182;
			
			public const int gifthumnail_image = 2131624616;
			
			public const int globe = 2131624057;
			
			public const int grp_deliver_status_list = 2131624210;
			
			public const int grp_seen_status_list = 2131624206;
			
			public const int headerlayout = 2131624584;
			
			public const int highlight = 2131624045;
			
			public const int highlightbtnselected = 2131624481;
			
			public const int highlightbutton = 2131624737;
			
			public const int history_contextmenu = 2131624795;
			
			public const int home = 2131623941;
			
			public const int homeAsUp = 2131623981;
			
			public const int horizontal = 2131624036;
			
			public const int horizontalPulsingBox = 2131624058;
			
			public const int hscrollView = 2131624392;
			
			public const int hybrid = 2131623965;
			
			public const int ibBack = 2131624370;
			
			public const int ib_callHistory_minus = 2131624326;
			
			public const int ib_callHistory_plus = 2131624328;
			
			public const int ib_files_minus = 2131624331;
			
			public const int ib_files_plus = 2131624333;
			
			public const int ib_mail_minus = 2131624321;
			
			public const int ib_mail_plus = 2131624323;
			
			public const int ib_msg_minus = 2131624314;
			
			public const int ib_msg_plus = 2131624316;
			
			public const int ib_notes_minus = 2131624336;
			
			public const int ib_notes_plus = 2131624338;
			
			public const int ib_play = 2131624622;
			
			public const int icon = 2131624073;
			
			public const int icon_group = 2131624682;
			
			public const int icon_only = 2131623972;
			
			public const int ifRoom = 2131624005;
			
			public const int image = 2131624070;
			
			public const int image_message_box = 2131624614;
			
			public const int imagelayout = 2131624405;
			
			public const int imgCancelReplymsg = 2131624711;
			
			public const int imgConnection = 2131624452;
			
			public const int imgbroadcast = 2131624196;
			
			public const int imgchatreply = 2131624706;
			
			public const int imginfobutton = 2131624407;
			
			public const int imglogo = 2131624222;
			
			public const int imgreply = 2131624704;
			
			public const int imgreplymsg = 2131624710;
			
			public const int imgreplymsgicon = 2131624707;
			
			public const int imguser = 2131624122;
			
			public const int indicator = 2131624552;
			
			public const int info = 2131624626;
			
			public const int infolaout = 2131624406;
			
			public const int infoview = 2131624693;
			
			public const int ink = 2131624046;
			
			public const int inkbutton = 2131624381;
			
			public const int inline = 2131624039;
			
			public const int italic = 2131624035;
			
			public const int item_touch_helper_previous_elevation = 2131623936;
			
			public const int ivAccept = 2131624581;
			
			public const int ivAudCancel = 2131624593;
			
			public const int ivAudTransfor = 2131624594;
			
			public const int ivCameraInsert = 2131624237;
			
			public const int ivDecline = 2131624582;
			
			public const int ivFullViewPlay = 2131624523;
			
			public const int ivGalleryInsert = 2131624236;
			
			public const int ivGifPlay = 2131624524;
			
			public const int ivNotesImage = 2131624238;
			
			public const int ivProfilePic = 2131624580;
			
			public const int ivVideoView = 2131624180;
			
			public const int iv_Contactphoto = 2131624601;
			
			public const int iv_aud_record = 2131624163;
			
			public const int iv_cancel = 2131624519;
			
			public const int iv_license_expire = 2131624215;
			
			public const int iv_lockImage = 2131624240;
			
			public const int iv_pickimage = 2131624197;
			
			public const int iv_playRecord = 2131624164;
			
			public const int iv_profilePic = 2131624261;
			
			public const int iv_profilepic = 2131624572;
			
			public const int iv_radial_item_icon = 2131624691;
			
			public const int iv_record = 2131624158;
			
			public const int iv_recordSend = 2131624166;
			
			public const int iv_record_cancel = 2131624165;
			
			public const int iv_send = 2131624157;
			
			public const int iv_share = 2131624516;
			
			public const int iv_smiley = 2131624155;
			
			public const int iv_trackFile = 2131624515;
			
			public const int iv_transfer = 2131624518;
			
			public const int iv_userPic = 2131624140;
			
			public const int ivcamimage = 2131624181;
			
			public const int ivcamswitch = 2131624686;
			
			public const int ivcapture = 2131624690;
			
			public const int ivframe = 2131624689;
			
			public const int ivmsgtype = 2131624697;
			
			public const int ivpresence = 2131624287;
			
			public const int ivselImage = 2131624520;
			
			public const int ivselVideo = 2131624522;
			
			public const int ivtag = 2131624598;
			
			public const int keyboard_layout = 2131624152;
			
			public const int keyboardlayout = 2131624354;
			
			public const int label = 2131624429;
			
			public const int labelcontailner = 2131624427;
			
			public const int labelseparater = 2131624428;
			
			public const int largeLabel = 2131624456;
			
			public const int layout_seen = 2131624575;
			
			public const int left = 2131624019;
			
			public const int light = 2131623977;
			
			public const int line = 2131624047;
			
			public const int line1 = 2131623959;
			
			public const int line3 = 2131623960;
			
			public const int linearLayout = 2131624409;
			
			public const int linearLayout1 = 2131624185;
			
			public const int linearSeek = 2131624589;
			
			public const int linebutton = 2131624719;
			
			public const int linefive = 2131624755;
			
			public const int linefivecontainer = 2131624754;
			
			public const int linefour = 2131624752;
			
			public const int linefourcontainer = 2131624751;
			
			public const int lineone = 2131624743;
			
			public const int lineonecontainer = 2131624742;
			
			public const int lines = 2131624740;
			
			public const int linethree = 2131624749;
			
			public const int linethreecontainer = 2131624748;
			
			public const int linetwo = 2131624746;
			
			public const int linetwocontainer = 2131624745;
			
			public const int listMode = 2131623978;
			
			public const int list_deliver = 2131624207;
			
			public const int list_item = 2131624072;
			
			public const int loading = 2131624371;
			
			public const int locationlayout = 2131624298;
			
			public const int loctypeimg = 2131624300;
			
			public const int logo = 2131624408;
			
			public const int lvMainMessageBubble = 2131624586;
			
			public const int lvRootLayoutView = 2131624585;
			
			public const int lvRootView = 2131624469;
			
			public const int lvlogolayout = 2131624534;
			
			public const int lvreplytextlayout = 2131624587;
			
			public const int mainFileLayout = 2131624544;
			
			public const int mainLayout = 2131624131;
			
			public const int main_layout = 2131624194;
			
			public const int main_scroll = 2131624372;
			
			public const int main_toolbar_layout = 2131624700;
			
			public const int main_toolbar_title = 2131624701;
			
			public const int mainforgotpwd_layout = 2131624191;
			
			public const int mainlayout = 2131624304;
			
			public const int map = 2131624230;
			
			public const int masked = 2131624767;
			
			public const int media_actions = 2131624672;
			
			public const int menu_addnote = 2131624776;
			
			public const int menu_call = 2131624779;
			
			public const int menu_copy = 2131624775;
			
			public const int menu_create = 2131624788;
			
			public const int menu_delete = 2131624773;
			
			public const int menu_file_delete = 2131624786;
			
			public const int menu_file_forward = 2131624783;
			
			public const int menu_forward = 2131624774;
			
			public const int menu_info = 2131624770;
			
			public const int menu_notes_delete = 2131624792;
			
			public const int menu_paste = 2131624780;
			
			public const int menu_reply = 2131624772;
			
			public const int menu_rotate_left = 2131624785;
			
			public const int menu_rotate_right = 2131624784;
			
			public const int menu_selectall = 2131624793;
			
			public const int menu_tag = 2131624777;
			
			public const int menu_unLockNote = 2131624794;
			
			public const int menu_untag = 2131624778;
			
			public const int message = 2131624414;
			
			public const int message_body = 2131624604;
			
			public const int message_text = 2131624603;
			
			public const int messagelayout = 2131624413;
			
			public const int messages_recycler_view = 2131624149;
			
			public const int middle = 2131623996;
			
			public const int mini = 2131624029;
			
			public const int modifytime = 2131624514;
			
			public const int moreButton = 2131624758;
			
			public const int moreoptions = 2131624627;
			
			public const int movieTimer = 2131624059;
			
			public const int mr_art = 2131624649;
			
			public const int mr_chooser_list = 2131624638;
			
			public const int mr_chooser_route_desc = 2131624641;
			
			public const int mr_chooser_route_icon = 2131624639;
			
			public const int mr_chooser_route_name = 2131624640;
			
			public const int mr_chooser_title = 2131624637;
			
			public const int mr_close = 2131624646;
			
			public const int mr_control_divider = 2131624652;
			
			public const int mr_control_playback_ctrl = 2131624658;
			
			public const int mr_control_subtitle = 2131624661;
			
			public const int mr_control_title = 2131624660;
			
			public const int mr_control_title_container = 2131624659;
			
			public const int mr_custom_control = 2131624647;
			
			public const int mr_default_control = 2131624648;
			
			public const int mr_dialog_area = 2131624643;
			
			public const int mr_expandable_area = 2131624642;
			
			public const int mr_group_expand_collapse = 2131624662;
			
			public const int mr_media_main_control = 2131624650;
			
			public const int mr_name = 2131624645;
			
			public const int mr_playback_control = 2131624651;
			
			public const int mr_title_bar = 2131624644;
			
			public const int mr_volume_control = 2131624653;
			
			public const int mr_volume_group_list = 2131624654;
			
			public const int mr_volume_item_icon = 2131624656;
			
			public const int mr_volume_slider = 2131624657;
			
			public const int msg_status = 2131624600;
			
			public const int msg_timestamp = 2131624599;
			
			public const int msginfoview = 2131624696;
			
			public const int msgtime = 2131624525;
			
			public const int multiply = 2131623987;
			
			public const int mute = 2131624419;
			
			public const int muteSwitch = 2131624141;
			
			public const int name = 2131624511;
			
			public const int nameTextView = 2131624443;
			
			public const int nameView = 2131624694;
			
			public const int navigation_header_container = 2131624463;
			
			public const int never = 2131624006;
			
			public const int newchat = 2131624453;
			
			public const int nobookmarklabel = 2131624389;
			
			public const int none = 2131623966;
			
			public const int normal = 2131623967;
			
			public const int noteicon = 2131624663;
			
			public const int notes_layout = 2131624232;
			
			public const int noteslist = 2131624550;
			
			public const int notification_background = 2131624680;
			
			public const int notification_main_column = 2131624675;
			
			public const int notification_main_column_container = 2131624674;
			
			public const int opacity = 2131624684;
			
			public const int opacitybutton = 2131624431;
			
			public const int opacityicon = 2131624430;
			
			public const int otpinfo = 2131624564;
			
			public const int outside = 2131624040;
			
			public const int ovalbutton = 2131624718;
			
			public const int pagecounttext = 2131624252;
			
			public const int pagedownbutton = 2131624253;
			
			public const int pagenumberGrid = 2131624390;
			
			public const int pagenumberentry = 2131624251;
			
			public const int pageupbutton = 2131624254;
			
			public const int parallax = 2131624022;
			
			public const int parent = 2131624249;
			
			public const int parentPanel = 2131624076;
			
			public const int parent_matrix = 2131623947;
			
			public const int parentlayout = 2131624221;
			
			public const int parentview = 2131624248;
			
			public const int passwordlayout = 2131624529;
			
			public const int paswordinfo = 2131624555;
			
			public const int pdfviewercontrol = 2131624260;
			
			public const int pin = 2131624023;
			
			public const int play = 2131624183;
			
			public const int playPauseLayout = 2131624590;
			
			public const int print = 2131624060;
			
			public const int profilePhotoImageView = 2131624279;
			
			public const int progress = 2131624685;
			
			public const int progress_circular = 2131623942;
			
			public const int progress_horizontal = 2131623943;
			
			public const int pwdstrength = 2131624133;
			
			public const int pwdstrengthstate = 2131624530;
			
			public const int radio = 2131624092;
			
			public const int ratingbar = 2131624398;
			
			public const int receiptsenableswitch = 2131624269;
			
			public const int receiverLayout = 2131624503;
			
			public const int recentsListView = 2131624551;
			
			public const int recevierImageView = 2131624504;
			
			public const int record_layout = 2131624161;
			
			public const int rectangle = 2131624048;
			
			public const int rectanglebutton = 2131624717;
			
			public const int redo = 2131624761;
			
			public const int redobutton = 2131624632;
			
			public const int redogrid = 2131624631;
			
			public const int redotext = 2131624633;
			
			public const int reinfolayout = 2131624473;
			
			public const int rel_layout_left = 2131624619;
			
			public const int replylayout = 2131624154;
			
			public const int retry = 2131624610;
			
			public const int right = 2131624020;
			
			public const int right_icon = 2131624679;
			
			public const int right_side = 2131624676;
			
			public const int rlRootView = 2131624617;
			
			public const int rl_eraseDataLayout = 2131624245;
			
			public const int rl_sendreceiptslayout = 2131624268;
			
			public const int rl_statuslayout = 2131624285;
			
			public const int rl_tenantnamelayout = 2131624282;
			
			public const int rl_touchIdLayout = 2131624243;
			
			public const int rlmainlayout = 2131624533;
			
			public const int rltvreplylayout = 2131624702;
			
			public const int rollingBall = 2131624061;
			
			public const int rootView = 2131624339;
			
			public const int rootlayout = 2131624121;
			
			public const int rootview = 2131624148;
			
			public const int satellite = 2131623968;
			
			public const int save = 2131624790;
			
			public const int save_image_matrix = 2131623948;
			
			public const int save_non_transition_alpha = 2131623949;
			
			public const int save_scale_type = 2131623950;
			
			public const int savebutton = 2131624635;
			
			public const int savegrid = 2131624634;
			
			public const int savetext = 2131624636;
			
			public const int saveundoredo = 2131624759;
			
			public const int screen = 2131623988;
			
			public const int scroll = 2131624013;
			
			public const int scrollIndicatorDown = 2131624082;
			
			public const int scrollIndicatorUp = 2131624078;
			
			public const int scrollView = 2131624079;
			
			public const int scrollView1 = 2131624179;
			
			public const int scrollable = 2131624031;
			
			public const int scrollview = 2131624281;
			
			public const int search = 2131624258;
			
			public const int searchButton = 2131624255;
			
			public const int searchGrid = 2131624256;
			
			public const int search_badge = 2131624103;
			
			public const int search_bar = 2131624102;
			
			public const int search_button = 2131624104;
			
			public const int search_close_btn = 2131624109;
			
			public const int search_edit_frame = 2131624105;
			
			public const int search_go_btn = 2131624111;
			
			public const int search_mag_icon = 2131624106;
			
			public const int search_plate = 2131624107;
			
			public const int search_src_text = 2131624108;
			
			public const int search_voice_btn = 2131624112;
			
			public const int searchcustom = 2131624713;
			
			public const int searchnextbutton = 2131624715;
			
			public const int searchpreviousbutton = 2131624714;
			
			public const int seekbar = 2131624595;
			
			public const int seenTextView = 2131624208;
			
			public const int select_dialog_listview = 2131624113;
			
			public const int selectcolorandthickness = 2131624432;
			
			public const int send_layout = 2131624150;
			
			public const int senderImageView = 2131624500;
			
			public const int senderLayout = 2131624499;
			
			public const int separator = 2131624391;
			
			public const int sfindicator = 2131624192;
			
			public const int sfshareIndicator = 2131624305;
			
			public const int shape = 2131624716;
			
			public const int shapebutton = 2131624380;
			
			public const int sharedModeSwitch = 2131624310;
			
			public const int shareslayout = 2131624308;
			
			public const int shortcut = 2131624091;
			
			public const int showCustom = 2131623982;
			
			public const int showHome = 2131623983;
			
			public const int showTitle = 2131623984;
			
			public const int shredCallHistorySwitch = 2131624324;
			
			public const int shredEmailSwitch = 2131624319;
			
			public const int shredFilesSwitch = 2131624329;
			
			public const int shredModeOnOptionsLayout = 2131624311;
			
			public const int shredNotesSwitch = 2131624334;
			
			public const int shredsfindicator = 2131624309;
			
			public const int shretainswitch = 2131624317;
			
			public const int signatureButton = 2131624383;
			
			public const int signatureLabel = 2131624730;
			
			public const int signaturePadContainer = 2131624732;
			
			public const int signature_view = 2131624340;
			
			public const int signatureview = 2131624345;
			
			public const int signatureviewlayout = 2131624727;
			
			public const int singleCircle = 2131624062;
			
			public const int size = 2131624513;
			
			public const int size_ext = 2131624612;
			
			public const int sizelayout = 2131624509;
			
			public const int sizelayouts = 2131624512;
			
			public const int slicedCircle = 2131624063;
			
			public const int smallLabel = 2131624455;
			
			public const int snackbar_action = 2131624462;
			
			public const int snackbar_text = 2131624461;
			
			public const int snap = 2131624014;
			
			public const int snap_layout = 2131624306;
			
			public const int snap_view = 2131624307;
			
			public const int spacer = 2131624075;
			
			public const int speaker = 2131624420;
			
			public const int split_action_bar = 2131623944;
			
			public const int src_atop = 2131623989;
			
			public const int src_in = 2131623990;
			
			public const int src_over = 2131623991;
			
			public const int standard = 2131623973;
			
			public const int start = 2131624021;
			
			public const int status_bar_latest_event_content = 2131624671;
			
			public const int status_delete = 2131624796;
			
			public const int status_iv_smiley = 2131624350;
			
			public const int status_layout = 2131624127;
			
			public const int status_message = 2131624351;
			
			public const int status_ok = 2131624352;
			
			public const int statustext = 2131624763;
			
			public const int strikethrough = 2131624049;
			
			public const int strikoutbutton = 2131624739;
			
			public const int strpassword = 2131624227;
			
			public const int submenuarrow = 2131624093;
			
			public const int submit_area = 2131624110;
			
			public const int surfaceView = 2131624130;
			
			public const int swap = 2131624421;
			
			public const int tabMode = 2131623979;
			
			public const int tableLayout1 = 2131624359;
			
			public const int tag_transition_group = 2131623961;
			
			public const int takephotoview = 2131624342;
			
			public const int tb_callmerge = 2131624417;
			
			public const int tb_play_pause = 2131624591;
			
			public const int teamselectionlist = 2131624569;
			
			public const int terrain = 2131623969;
			
			public const int text = 2131623962;
			
			public const int text2 = 2131623963;
			
			public const int textSpacerNoButtons = 2131624081;
			
			public const int textSpacerNoTitle = 2131624080;
			
			public const int textView1 = 2131624357;
			
			public const int text_input_password_toggle = 2131624468;
			
			public const int textannotation = 2131624736;
			
			public const int textannotationScroll = 2131624735;
			
			public const int textannotbutton = 2131624379;
			
			public const int textinput_counter = 2131623956;
			
			public const int textinput_error = 2131623957;
			
			public const int thicklinefifthcell = 2131624753;
			
			public const int thicklinefirstcell = 2131624741;
			
			public const int thicklinefourthcell = 2131624750;
			
			public const int thicklinesecondcell = 2131624744;
			
			public const int thicklinethirdcell = 2131624747;
			
			public const int thicknessbutton = 2131624437;
			
			public const int thumnail_image = 2131624615;
			
			public const int thumnail_video = 2131624621;
			
			public const int time = 2131624677;
			
			public const int title = 2131623964;
			
			public const int titleDividerNoCustom = 2131624088;
			
			public const int titleLayout = 2131624195;
			
			public const int title_contactName = 2131624299;
			
			public const int title_template = 2131624086;
			
			public const int toolbar = 2131624116;
			
			public const int toolbarGrid = 2131624250;
			
			public const int top = 2131624009;
			
			public const int topBar = 2131624728;
			
			public const int topLeft = 2131624041;
			
			public const int topPanel = 2131624085;
			
			public const int toplayout = 2131624348;
			
			public const int toptoolbar = 2131624756;
			
			public const int touchIdswitch = 2131624244;
			
			public const int touch_outside = 2131624459;
			
			public const int transition_current_scene = 2131623951;
			
			public const int transition_layout_save = 2131623952;
			
			public const int transition_position = 2131623953;
			
			public const int transition_scene_layoutid_cache = 2131623954;
			
			public const int transition_transform = 2131623955;
			
			public const int transportModeSwitch = 2131624296;
			
			public const int tv0 = 2131624369;
			
			public const int tv1 = 2131624360;
			
			public const int tv2 = 2131624361;
			
			public const int tv3 = 2131624362;
			
			public const int tv4 = 2131624363;
			
			public const int tv5 = 2131624364;
			
			public const int tv6 = 2131624365;
			
			public const int tv7 = 2131624366;
			
			public const int tv8 = 2131624367;
			
			public const int tv9 = 2131624368;
			
			public const int tvCancelReplymsg = 2131624712;
			
			public const int tvContactName = 2131624578;
			
			public const int tvDevicename = 2131624472;
			
			public const int tvGroupMemCount = 2131624200;
			
			public const int tvLoginInfo = 2131624537;
			
			public const int tvReplyMsg = 2131624705;
			
			public const int tvReplyUserName = 2131624703;
			
			public const int tvTitle = 2131624441;
			
			public const int tvUpdateTime = 2131624506;
			
			public const int tv_Dialling = 2131624474;
			
			public const int tv_Status = 2131624143;
			
			public const int tv_appname = 2131624223;
			
			public const int tv_bcinfo = 2131624198;
			
			public const int tv_changepasscode = 2131624242;
			
			public const int tv_changepassword = 2131624263;
			
			public const int tv_clearchat = 2131624147;
			
			public const int tv_contactadmin = 2131624217;
			
			public const int tv_createtime = 2131624199;
			
			public const int tv_deliverTime = 2131624209;
			
			public const int tv_deviceName = 2131624470;
			
			public const int tv_devicePlatform = 2131624471;
			
			public const int tv_devices = 2131624292;
			
			public const int tv_devicesList = 2131624145;
			
			public const int tv_fileext = 2131624613;
			
			public const int tv_filename = 2131624611;
			
			public const int tv_filesize = 2131624602;
			
			public const int tv_incoming = 2131624579;
			
			public const int tv_licenseExpired = 2131624216;
			
			public const int tv_locaddress = 2131624618;
			
			public const int tv_log = 2131624295;
			
			public const int tv_logout = 2131624291;
			
			public const int tv_mobile = 2131624144;
			
			public const int tv_modify_tm = 2131624665;
			
			public const int tv_msgDeliverTime = 2131624574;
			
			public const int tv_msgSeenTime = 2131624577;
			
			public const int tv_name = 2131624573;
			
			public const int tv_notename = 2131624664;
			
			public const int tv_passcode = 2131624264;
			
			public const int tv_passcodeOnOff = 2131624241;
			
			public const int tv_passcodeinfo = 2131624265;
			
			public const int tv_replyMsg = 2131624708;
			
			public const int tv_securityprivacy = 2131624289;
			
			public const int tv_seenTime = 2131624205;
			
			public const int tv_seentext = 2131624576;
			
			public const int tv_sendreceiptsinfo = 2131624270;
			
			public const int tv_shredmode = 2131624266;
			
			public const int tv_shredmodeinfo = 2131624267;
			
			public const int tv_status = 2131624142;
			
			public const int tv_text = 2131624247;
			
			public const int tv_username = 2131624280;
			
			public const int tv_version = 2131624294;
			
			public const int tv_wipe = 2131624290;
			
			public const int tvacclogout = 2131624297;
			
			public const int tvaction = 2131624502;
			
			public const int tvand = 2131624539;
			
			public const int tvappname = 2131624173;
			
			public const int tvcallDate = 2131624126;
			
			public const int tvcallername = 2131624123;
			
			public const int tvdatacenterinfo = 2131624174;
			
			public const int tvdatetime = 2131624695;
			
			public const int tvdomain = 2131624557;
			
			public const int tvemail = 2131624224;
			
			public const int tvfriendsCount = 2131624442;
			
			public const int tvinfo = 2131624570;
			
			public const int tvisAdmin = 2131624445;
			
			public const int tvmessage = 2131624375;
			
			public const int tvmobilenumber = 2131624563;
			
			public const int tvmsginfo = 2131624698;
			
			public const int tvnonotes = 2131624549;
			
			public const int tvnotifactioncount = 2131624699;
			
			public const int tvor = 2131624176;
			
			public const int tvpasscode = 2131624271;
			
			public const int tvpresencestate = 2131624288;
			
			public const int tvprivacy = 2131624540;
			
			public const int tvpwdinfo = 2131624136;
			
			public const int tvrandomimageinfo = 2131624343;
			
			public const int tvrating = 2131624402;
			
			public const int tvratingheading = 2131624400;
			
			public const int tvreceivername = 2131624505;
			
			public const int tvscreentitle = 2131624687;
			
			public const int tvselecteduserstatus = 2131624262;
			
			public const int tvsendername = 2131624501;
			
			public const int tvserverurl = 2131624535;
			
			public const int tvshredmsg = 2131624312;
			
			public const int tvsignatureinfo = 2131624346;
			
			public const int tvstatus = 2131624286;
			
			public const int tvteam = 2131624559;
			
			public const int tvtenantName = 2131624283;
			
			public const int tvtenantvalue = 2131624284;
			
			public const int tvtitle = 2131624373;
			
			public const int tvusername = 2131624448;
			
			public const int txtDateHeader = 2131624454;
			
			public const int txt_msg_count = 2131624151;
			
			public const int txt_noofmessages = 2131624726;
			
			public const int txt_option1 = 2131624449;
			
			public const int txt_option2 = 2131624450;
			
			public const int txt_option3 = 2131624451;
			
			public const int txt_persentage = 2131624725;
			
			public const int txt_phonenumber = 2131624721;
			
			public const int txt_phonenumbertype = 2131624722;
			
			public const int txt_radial_item_text = 2131624692;
			
			public const int txt_remove_from_group = 2131624114;
			
			public const int txt_sendername = 2131624301;
			
			public const int txt_title = 2131624723;
			
			public const int @unchecked = 2131624769;
			
			public const int underline = 2131624050;
			
			public const int underlinebutton = 2131624738;
			
			public const int undo = 2131624760;
			
			public const int undobutton = 2131624629;
			
			public const int undogrid = 2131624628;
			
			public const int undotext = 2131624630;
			
			public const int uniform = 2131623992;
			
			public const int up = 2131623945;
			
			public const int useLogo = 2131623985;
			
			public const int user_callList = 2131624128;
			
			public const int user_currentstatus = 2131624349;
			
			public const int user_statuslist = 2131624353;
			
			public const int usericon = 2131624446;
			
			public const int vertical = 2131624037;
			
			public const int video = 2131624415;
			
			public const int video_duration_time = 2131624623;
			
			public const int video_message_box = 2131624620;
			
			public const int view_offset_helper = 2131623958;
			
			public const int viewpager = 2131624170;
			
			public const int visible = 2131624766;
			
			public const int voice_duration_time = 2131624596;
			
			public const int volume_item_container = 2131624655;
			
			public const int wide = 2131623974;
			
			public const int withText = 2131624007;
			
			public const int wrap_content = 2131623993;
			
			public const int zoomingTarget = 2131624064;
		}
	}
}
#pragma warning restore 1591
