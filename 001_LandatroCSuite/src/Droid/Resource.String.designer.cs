#pragma warning disable 1591

namespace Landatro.CSuite.Droid {
	public partial class Resource {
		
		public partial class String {
			
			public const int ApplicationName = 2131361896;
			
			public const int Hello = 2131361895;
			
			public const int abc_action_bar_home_description = 2131361839;
			
			public const int abc_action_bar_up_description = 2131361840;
			
			public const int abc_action_menu_overflow_description = 2131361841;
			
			public const int abc_action_mode_done = 2131361842;
			
			public const int abc_activity_chooser_view_see_all = 2131361843;
			
			public const int abc_activitychooserview_choose_application = 2131361844;
			
			public const int abc_capital_off = 2131361845;
			
			public const int abc_capital_on = 2131361846;
			
			public const int abc_font_family_body_1_material = 2131361857;
			
			public const int abc_font_family_body_2_material = 2131361858;
			
			public const int abc_font_family_button_material = 2131361859;
			
			public const int abc_font_family_caption_material = 2131361860;
			
			public const int abc_font_family_display_1_material = 2131361861;
			
			public const int abc_font_family_display_2_material = 2131361862;
			
			public const int abc_font_family_display_3_material = 2131361863;
			
			public const int abc_font_family_display_4_material = 2131361864;
			
			public const int abc_font_family_headline_material = 2131361865;
			
			public const int abc_font_family_menu_material = 2131361866;
			
			public const int abc_font_family_subhead_material = 2131361867;
			
			public const int abc_font_family_title_material = 2131361868;
			
			public const int abc_search_hint = 2131361847;
			
			public const int abc_searchview_description_clear = 2131361848;
			
			public const int abc_searchview_description_query = 2131361849;
			
			public const int abc_searchview_description_search = 2131361850;
			
			public const int abc_searchview_description_submit = 2131361851;
			
			public const int abc_searchview_description_voice = 2131361852;
			
			public const int abc_shareactionprovider_share_with = 2131361853;
			
			public const int abc_shareactionprovider_share_with_application = 2131361854;
			
			public const int abc_toolbar_collapse_description = 2131361855;
			
			public const int app_name = 2131361817;
			
			public const int app_name_collaboration = 2131361897;
			
			public const int app_name_enterprise = 2131361898;
			
			public const int appbar_scrolling_view_behavior = 2131361869;
			
			public const int back_icon_rtl = 2131361894;
			
			public const int bottom_sheet_behavior = 2131361870;
			
			public const int btn_submit = 2131361942;
			
			public const int btncancel = 2131361974;
			
			public const int btndeletebroadcast = 2131362051;
			
			public const int btnedit = 2131362049;
			
			public const int btnsend = 2131361973;
			
			public const int character_counter_pattern = 2131361871;
			
			public const int chat_notif = 2131362267;
			
			public const int common_google_play_services_enable_button = 2131361800;
			
			public const int common_google_play_services_enable_text = 2131361801;
			
			public const int common_google_play_services_enable_title = 2131361802;
			
			public const int common_google_play_services_install_button = 2131361803;
			
			public const int common_google_play_services_install_text = 2131361804;
			
			public const int common_google_play_services_install_title = 2131361805;
			
			public const int common_google_play_services_notification_ticker = 2131361806;
			
			public const int common_google_play_services_unknown_issue = 2131361799;
			
			public const int common_google_play_services_unsupported_text = 2131361807;
			
			public const int common_google_play_services_update_button = 2131361808;
			
			public const int common_google_play_services_update_text = 2131361809;
			
			public const int common_google_play_services_update_title = 2131361810;
			
			public const int common_google_play_services_updating_text = 2131361811;
			
			public const int common_google_play_services_wear_update_text = 2131361812;
			
			public const int common_open_on_phone = 2131361813;
			
			public const int common_signin_button_text = 2131361814;
			
			public const int common_signin_button_text_long = 2131361815;
			
			public const int default_web_client_id = 2131361794;
			
			public const int email = 2131361912;
			
			public const int fcm_fallback_notification_channel_label = 2131361816;
			
			public const int firebase_database_url = 2131361795;
			
			public const int gcm_defaultSenderId = 2131361792;
			
			public const int google_api_key = 2131361796;
			
			public const int google_app_id = 2131361793;
			
			public const int google_crash_reporting_api_key = 2131361797;
			
			public const int google_storage_bucket = 2131361798;
			
			public const int incall_notif_Dial = 2131362041;
			
			public const int incall_notif_active = 2131362042;
			
			public const int library_name = 2131361878;
			
			public const int mr_button_content_description = 2131361818;
			
			public const int mr_cast_button_connected = 2131361819;
			
			public const int mr_cast_button_connecting = 2131361820;
			
			public const int mr_cast_button_disconnected = 2131361821;
			
			public const int mr_chooser_searching = 2131361822;
			
			public const int mr_chooser_title = 2131361823;
			
			public const int mr_controller_album_art = 2131361824;
			
			public const int mr_controller_casting_screen = 2131361825;
			
			public const int mr_controller_close_description = 2131361826;
			
			public const int mr_controller_collapse_group = 2131361827;
			
			public const int mr_controller_disconnect = 2131361828;
			
			public const int mr_controller_expand_group = 2131361829;
			
			public const int mr_controller_no_info_available = 2131361830;
			
			public const int mr_controller_no_media_selected = 2131361831;
			
			public const int mr_controller_pause = 2131361832;
			
			public const int mr_controller_play = 2131361833;
			
			public const int mr_controller_stop = 2131361834;
			
			public const int mr_controller_stop_casting = 2131361835;
			
			public const int mr_controller_volume_slider = 2131361836;
			
			public const int mr_system_route_name = 2131361837;
			
			public const int mr_user_route_category_name = 2131361838;
			
			public const int other_notif = 2131362269;
			
			public const int password_toggle_content_description = 2131361872;
			
			public const int path_password_eye = 2131361873;
			
			public const int path_password_eye_mask_strike_through = 2131361874;
			
			public const int path_password_eye_mask_visible = 2131361875;
			
			public const int path_password_strike_through = 2131361876;
			
			public const int permision_available_audio = 2131362257;
			
			public const int permision_available_call_phone = 2131362265;
			
			public const int permision_available_camera = 2131362252;
			
			public const int permision_available_contacts = 2131362261;
			
			public const int permision_available_location = 2131362263;
			
			public const int permision_available_storage = 2131362258;
			
			public const int permission_audio_rationale = 2131362255;
			
			public const int permission_battery_optimize_rationale = 2131362259;
			
			public const int permission_call_phone_rationale = 2131362264;
			
			public const int permission_camera_rationale = 2131362251;
			
			public const int permission_contacts_rationale = 2131362260;
			
			public const int permission_location_rationale = 2131362262;
			
			public const int permission_record_audio_rationale = 2131362256;
			
			public const int permission_storage_rationale = 2131362254;
			
			public const int permissions_not_granted = 2131362253;
			
			public const int push_notif = 2131362266;
			
			public const int pwd = 2131361914;
			
			public const int search_menu_title = 2131361856;
			
			public const int sfpdfviewer_cancel = 2131361887;
			
			public const int sfpdfviewer_copy = 2131361879;
			
			public const int sfpdfviewer_highlight = 2131361880;
			
			public const int sfpdfviewer_hyperlink_cancel = 2131361886;
			
			public const int sfpdfviewer_hyperlink_message = 2131361884;
			
			public const int sfpdfviewer_hyperlink_open = 2131361885;
			
			public const int sfpdfviewer_hyperlink_title = 2131361883;
			
			public const int sfpdfviewer_ok = 2131361888;
			
			public const int sfpdfviewer_pagenavigation_title = 2131361892;
			
			public const int sfpdfviewer_signaturepad_clear = 2131361890;
			
			public const int sfpdfviewer_signaturepad_done = 2131361889;
			
			public const int sfpdfviewer_signaturepad_title = 2131361891;
			
			public const int sfpdfviewer_strikethrough = 2131361882;
			
			public const int sfpdfviewer_submit = 2131361893;
			
			public const int sfpdfviewer_underline = 2131361881;
			
			public const int signin = 2131361913;
			
			public const int smscode = 2131361915;
			
			public const int status_bar_notification_info_overflow = 2131361877;
			
			public const int strCallDisabledInfo = 2131362048;
			
			public const int strConferenceCallMembersExceed = 2131362238;
			
			public const int strDeviceDeletionStatus = 2131362015;
			
			public const int strDeviceDeletionfailstatus = 2131362016;
			
			public const int strGroupMemCount = 2131362050;
			
			public const int str_domain = 2131361910;
			
			public const int str_teamurl = 2131361911;
			
			public const int straccountin = 2131362124;
			
			public const int straccountlogout = 2131361986;
			
			public const int straccountlogoutmsg = 2131362180;
			
			public const int straccountsetupmsg = 2131362178;
			
			public const int straccountswitched = 2131362125;
			
			public const int straccountswitchmsg = 2131362123;
			
			public const int stracntnotfound = 2131362241;
			
			public const int stradd = 2131362038;
			
			public const int straddaccount = 2131362121;
			
			public const int straddaccountinfo = 2131362128;
			
			public const int straddacnt = 2131362273;
			
			public const int straddparticipants = 2131362150;
			
			public const int stralreadyaddedgroupmsg = 2131362187;
			
			public const int strand = 2131361904;
			
			public const int stravailable = 2131362052;
			
			public const int straway = 2131362053;
			
			public const int strbroadcastinfo = 2131362088;
			
			public const int strbroadcasttitle = 2131362146;
			
			public const int strbusy = 2131362054;
			
			public const int strcallDate = 2131362043;
			
			public const int strcallRatingEnable = 2131361981;
			
			public const int strcallconnecting = 2131362082;
			
			public const int strcallduration = 2131362036;
			
			public const int strcallfailed = 2131362078;
			
			public const int strcallhistoryheader = 2131362019;
			
			public const int strcallto = 2131362164;
			
			public const int strcamera = 2131362163;
			
			public const int strcameraissue = 2131362105;
			
			public const int strcameramsg = 2131361946;
			
			public const int strcamsupport = 2131362064;
			
			public const int strcancel = 2131362046;
			
			public const int strcancelrecording = 2131362090;
			
			public const int strcantswichacnt = 2131361970;
			
			public const int strcardpreparing = 2131362211;
			
			public const int strchange = 2131362027;
			
			public const int strchangepasscode = 2131361999;
			
			public const int strchangepassword = 2131361988;
			
			public const int strchooseaccount = 2131362239;
			
			public const int strchoosepicture = 2131362160;
			
			public const int strchoosevalidcontact = 2131362117;
			
			public const int strclear = 2131362162;
			
			public const int strcleardata = 2131362085;
			
			public const int strclosedat = 2131362137;
			
			public const int strcloud = 2131362242;
			
			public const int strconfcallclosed = 2131362186;
			
			public const int strconfcallmembers = 2131362084;
			
			public const int strconfcallwith = 2131362079;
			
			public const int strconferenceCallCount = 2131362040;
			
			public const int strconferencecall = 2131362033;
			
			public const int strconfimation = 2131362122;
			
			public const int strconfirmationcode = 2131361921;
			
			public const int strconfirmationinfo = 2131361922;
			
			public const int strconfirmpassword = 2131362025;
			
			public const int strconnection = 2131362059;
			
			public const int strcontactadmin = 2131362271;
			
			public const int strcontactname = 2131361971;
			
			public const int strcontactsharemsg = 2131362116;
			
			public const int strcontent = 2131362002;
			
			public const int strcontinue = 2131361902;
			
			public const int strcontinueconfirmation = 2131362202;
			
			public const int strconvmsgdelforallstatus = 2131362119;
			
			public const int strcreate = 2131362147;
			
			public const int strcreateaccountviewtitle = 2131361934;
			
			public const int strcreatebroadcastmsg = 2131362142;
			
			public const int strcreategroupmsg = 2131362141;
			
			public const int strcurrentactiveaccount = 2131362126;
			
			public const int strdataserverinfo = 2131362245;
			
			public const int strdelemsgforme = 2131362118;
			
			public const int strdeleteacc = 2131362130;
			
			public const int strdeleteaccountalertmsg = 2131362129;
			
			public const int strdeleteaccountconfirmation = 2131362127;
			
			public const int strdeletecalllogconfirmation = 2131362189;
			
			public const int strdeleteconfirmation = 2131362153;
			
			public const int strdeleteddevices = 2131362248;
			
			public const int strdeletedmsg = 2131362067;
			
			public const int strdeletegroup = 2131362151;
			
			public const int strdeletemsgconfirmation = 2131362132;
			
			public const int strdeletemultidevicesconfirmation = 2131362018;
			
			public const int strdeletenoteconfirmation = 2131362196;
			
			public const int strdeleterecentconfirmation = 2131362201;
			
			public const int strdevicedeletionconfirmation = 2131362017;
			
			public const int strdevices = 2131361980;
			
			public const int strdeviceslist = 2131362214;
			
			public const int strdialogmessage = 2131362247;
			
			public const int strdialogtitle = 2131362246;
			
			public const int strdismiss = 2131362060;
			
			public const int strdoesnotmatch = 2131361937;
			
			public const int strdone = 2131361923;
			
			public const int strdoodlemsg = 2131362108;
			
			public const int stredbroadcasttitle = 2131362145;
			
			public const int stredfoldername = 2131362190;
			
			public const int stredgrouptitle = 2131362167;
			
			public const int stredlocknote = 2131362200;
			
			public const int stredunlocknote = 2131362198;
			
			public const int stremail = 2131361901;
			
			public const int stremailheader = 2131362008;
			
			public const int stremptyaudio = 2131362092;
			
			public const int stremptygroupmsg = 2131362250;
			
			public const int stremptystatusmsg = 2131362233;
			
			public const int strenableratingmsg = 2131362081;
			
			public const int strendcall = 2131362034;
			
			public const int strenterOTP = 2131361918;
			
			public const int strenterbroadcastmsg = 2131362143;
			
			public const int strentergroupmsg = 2131362144;
			
			public const int strenternewpasscode = 2131362029;
			
			public const int strenternotename = 2131362114;
			
			public const int strenteroldpasscode = 2131361996;
			
			public const int strenterpasscode = 2131361995;
			
			public const int strenterprise = 2131362243;
			
			public const int strerasedata = 2131362001;
			
			public const int strerasedatamsg = 2131362217;
			
			public const int strerroraddress = 2131362173;
			
			public const int strerroratfile = 2131362205;
			
			public const int strerrorcontactselection = 2131362106;
			
			public const int strerrorfileecplorer = 2131362100;
			
			public const int strerrorfilepath = 2131362112;
			
			public const int strerrorfilepickerapps = 2131362103;
			
			public const int strerrorfileretrieve = 2131362099;
			
			public const int strerrorgeneratemsgs = 2131362176;
			
			public const int strerrorlocmsg = 2131362174;
			
			public const int strerrormsg = 2131362131;
			
			public const int strerroropeningfile = 2131362203;
			
			public const int strerrorselectedfile = 2131362111;
			
			public const int strerrorsharefilepath = 2131362175;
			
			public const int strerrorvideoplaymsg = 2131362133;
			
			public const int strerrorvideosupport = 2131362102;
			
			public const int strexitconfirmation = 2131362154;
			
			public const int strfavourite = 2131361968;
			
			public const int strfilelockmsg = 2131362107;
			
			public const int strfilenotexist = 2131362115;
			
			public const int strfilenotfound = 2131362075;
			
			public const int strfilesheader = 2131362021;
			
			public const int strfilesizetoast = 2131362061;
			
			public const int strfirstname = 2131361926;
			
			public const int strfoldername = 2131362191;
			
			public const int strforgotpassword = 2131361908;
			
			public const int strforwardedto = 2131362140;
			
			public const int strfrontcamerrormsg = 2131362120;
			
			public const int strgallery = 2131362161;
			
			public const int strgif = 2131361966;
			
			public const int strgood = 2131361930;
			
			public const int strgpssettingsmsg = 2131362171;
			
			public const int strgroupadmin = 2131362188;
			
			public const int strgroupfailedmsg = 2131362166;
			
			public const int strgroupinfo = 2131362087;
			
			public const int strgroupprofilerights = 2131362169;
			
			public const int strgroupsuccessmsg = 2131362149;
			
			public const int strgrouptitle = 2131362168;
			
			public const int strgsmcall = 2131362047;
			
			public const int strincoming = 2131362032;
			
			public const int strincomingcall = 2131362181;
			
			public const int strincomingconfcall = 2131362083;
			
			public const int strinfo = 2131361900;
			
			public const int strinvalidpin = 2131362237;
			
			public const int strinvalidpswd = 2131362062;
			
			public const int strinvalidurlmsg = 2131362014;
			
			public const int strlastname = 2131361927;
			
			public const int strleavefromgroup = 2131362158;
			
			public const int strleavegroup = 2131362152;
			
			public const int strlicenceexpired = 2131362270;
			
			public const int strloationissue = 2131362104;
			
			public const int strlocation = 2131362057;
			
			public const int strlocknote = 2131362199;
			
			public const int strlocknotemsg = 2131362195;
			
			public const int strlog = 2131361985;
			
			public const int strlogalrtmsg = 2131362012;
			
			public const int strlogin = 2131361917;
			
			public const int strlogininfo = 2131361906;
			
			public const int strlogout = 2131361984;
			
			public const int strlogoutconfirmation = 2131362223;
			
			public const int strlogoutmsg = 2131362221;
			
			public const int strlogplaceholdermsg = 2131362013;
			
			public const int strmakeadmin = 2131362156;
			
			public const int strmatch = 2131361936;
			
			public const int strmaxconfmsg = 2131362096;
			
			public const int strmerge = 2131362037;
			
			public const int strmessageheader = 2131362028;
			
			public const int strmissedcall = 2131362182;
			
			public const int strmissedconfcall = 2131362184;
			
			public const int strmoveoptionmsg = 2131362193;
			
			public const int strmsginfo = 2131362170;
			
			public const int strmsglengthexceeded = 2131362089;
			
			public const int strmsgto = 2131362165;
			
			public const int strmute = 2131362035;
			
			public const int strnetworkconnmsg = 2131362098;
			
			public const int strnetworklost = 2131362080;
			
			public const int strnetworkprovidermsg = 2131362172;
			
			public const int strnewfolder = 2131362192;
			
			public const int strnewnote = 2131362070;
			
			public const int strnewpwd = 2131362024;
			
			public const int strnewstatus = 2131362232;
			
			public const int strno = 2131361949;
			
			public const int strnoconnection = 2131362058;
			
			public const int strnocontacts = 2131362097;
			
			public const int strnodevicemsg = 2131362222;
			
			public const int strnofilemsg = 2131362110;
			
			public const int strnofilepath = 2131362076;
			
			public const int strnofiletoastmsg = 2131362208;
			
			public const int strnonetworkmsg = 2131362209;
			
			public const int strnonotesexist = 2131361960;
			
			public const int strnosignaturemsg = 2131361953;
			
			public const int strnospace = 2131362213;
			
			public const int strnostatus = 2131362086;
			
			public const int strnostorage = 2131362212;
			
			public const int strnoteconfirmation = 2131362074;
			
			public const int strnotedeletion = 2131362073;
			
			public const int strnotelock = 2131362068;
			
			public const int strnotelockmsg = 2131362069;
			
			public const int strnotename = 2131361962;
			
			public const int strnotepin = 2131361963;
			
			public const int strnotes = 2131361961;
			
			public const int strnotesaved = 2131362094;
			
			public const int strnotesavefailed = 2131362077;
			
			public const int strnotesheader = 2131362010;
			
			public const int strnotetitle = 2131362113;
			
			public const int strnoteunlockmsg = 2131362072;
			
			public const int strok = 2131361954;
			
			public const int stroldpwd = 2131362023;
			
			public const int stropenedat = 2131362138;
			
			public const int stror = 2131362244;
			
			public const int stroutgoingcall = 2131362183;
			
			public const int stroutgoingconfcall = 2131362185;
			
			public const int strpasscode = 2131361989;
			
			public const int strpasscodeerror = 2131362030;
			
			public const int strpasscodeinfo = 2131361990;
			
			public const int strpasscodenotmatched = 2131362220;
			
			public const int strpasscodetitle = 2131362218;
			
			public const int strpassword = 2131361916;
			
			public const int strpasswordinfo = 2131361931;
			
			public const int strpresencestatus = 2131361978;
			
			public const int strprivacypolicy = 2131361903;
			
			public const int strprofilechangedmsg = 2131362207;
			
			public const int strprofilepatherrormsg = 2131362225;
			
			public const int strprofiletitle = 2131362219;
			
			public const int strprofileupdatemsg = 2131362206;
			
			public const int strpwd = 2131361940;
			
			public const int strpwdchanged = 2131362204;
			
			public const int strpwdlimitmsg = 2131361939;
			
			public const int strpwdsamemsg = 2131361938;
			
			public const int strpwdstate = 2131361929;
			
			public const int strpwdstrength = 2131361928;
			
			public const int strrandomimageinfo = 2131361943;
			
			public const int strratingheading = 2131362045;
			
			public const int strratinghint = 2131362044;
			
			public const int strreadreceiptsinfo = 2131361994;
			
			public const int strrecorddelete = 2131362093;
			
			public const int strrecordvoice = 2131362091;
			
			public const int strreenterpassword = 2131361933;
			
			public const int strremoveadmin = 2131362157;
			
			public const int strremoveconfirmation = 2131362155;
			
			public const int strrenewpwd = 2131362026;
			
			public const int strreplaceimg = 2131362063;
			
			public const int strresend = 2131361920;
			
			public const int strresendconfirmationcode = 2131361924;
			
			public const int strresetpwdviewtitle = 2131361941;
			
			public const int strretainfiles = 2131362007;
			
			public const int strretry = 2131361967;
			
			public const int strsave = 2131362249;
			
			public const int strsavedmsg = 2131362065;
			
			public const int strsecurityprivacy = 2131361979;
			
			public const int strseedupdatemsg = 2131362177;
			
			public const int strselacntexists = 2131361958;
			
			public const int strselacnttitle = 2131362240;
			
			public const int strselectminusermsg = 2131362148;
			
			public const int strselectpicture = 2131362159;
			
			public const int strsendfiletitle = 2131362134;
			
			public const int strsendreceipts = 2131361993;
			
			public const int strsetencryption = 2131361955;
			
			public const int strsettingencryption = 2131362179;
			
			public const int strsettings = 2131361975;
			
			public const int strsharedwith = 2131362139;
			
			public const int strsharesviewtitle = 2131361956;
			
			public const int strshredcallhistory = 2131362020;
			
			public const int strshreddeltetoast = 2131362229;
			
			public const int strshredemail = 2131362009;
			
			public const int strshredfiles = 2131362022;
			
			public const int strshredinfo = 2131361992;
			
			public const int strshredinterval = 2131362227;
			
			public const int strshredintervalmsg = 2131362228;
			
			public const int strshredminmaxval = 2131362231;
			
			public const int strshredmode = 2131361991;
			
			public const int strshredmodesummary = 2131362003;
			
			public const int strshredmsg = 2131362005;
			
			public const int strshredmsgs = 2131362226;
			
			public const int strshrednotes = 2131362011;
			
			public const int strshredtimesetummary = 2131362006;
			
			public const int strsignatureinfo = 2131361950;
			
			public const int strsignfingure = 2131361951;
			
			public const int strsignin = 2131361909;
			
			public const int strsignviewtitle = 2131361952;
			
			public const int strsmsviewtitle = 2131361925;
			
			public const int strspeaker = 2131362031;
			
			public const int strstarted = 2131361899;
			
			public const int strstatus = 2131361976;
			
			public const int strstatuslistmsg = 2131362056;
			
			public const int strstatusmaxlimitmsg = 2131362234;
			
			public const int strstatusmsg = 2131362055;
			
			public const int strstatussavedmsg = 2131362235;
			
			public const int strstatusupdationfailedmsg = 2131362236;
			
			public const int strstop = 2131362230;
			
			public const int strsubmit = 2131361932;
			
			public const int strswap = 2131362039;
			
			public const int strswitchacnt = 2131362272;
			
			public const int strtakephoto = 2131361944;
			
			public const int strtakephototitle = 2131361945;
			
			public const int strtakesnap = 2131361947;
			
			public const int strteamseltitle = 2131361957;
			
			public const int strtenantName = 2131361977;
			
			public const int strtermsofuse = 2131361905;
			
			public const int strthispwd = 2131361935;
			
			public const int strtouchid = 2131362000;
			
			public const int strtouchidinfo = 2131362215;
			
			public const int strtouchidmsg = 2131362216;
			
			public const int strtransport = 2131361983;
			
			public const int strturnpasscodeoff = 2131362004;
			
			public const int strturnpasscodeon = 2131361998;
			
			public const int strtyping = 2131362095;
			
			public const int strunableloadnote = 2131362071;
			
			public const int strunfavourite = 2131361969;
			
			public const int strunknown = 2131362135;
			
			public const int strunlocknote = 2131362197;
			
			public const int strunlocknotemsg = 2131362194;
			
			public const int strunset = 2131362224;
			
			public const int strunsupport = 2131361965;
			
			public const int strupdatedmsg = 2131362066;
			
			public const int struploadfailed = 2131362210;
			
			public const int strurl = 2131361907;
			
			public const int struserName = 2131361972;
			
			public const int struserincall = 2131362101;
			
			public const int strusername = 2131361959;
			
			public const int strvalidatelicense = 2131362274;
			
			public const int strvaopurtimemsg = 2131362109;
			
			public const int strverify = 2131361919;
			
			public const int strverifypasscode = 2131361997;
			
			public const int strversion = 2131361987;
			
			public const int strwipelandatro = 2131361982;
			
			public const int strwritemessage = 2131361964;
			
			public const int stryes = 2131361948;
			
			public const int stryou = 2131362136;
			
			public const int voice_notif = 2131362268;
			
			static String() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591
