#pragma warning disable 1591

namespace Landatro.CSuite.Droid {
	
	
	public partial class Resource {

		public partial class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int abc_ab_share_pack_mtrl_alpha = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int abc_action_bar_item_background_material = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int abc_btn_borderless_material = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int abc_btn_check_material = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int abc_btn_check_to_on_mtrl_000 = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int abc_btn_check_to_on_mtrl_015 = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int abc_btn_colored_material = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int abc_btn_default_mtrl_shape = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int abc_btn_radio_material = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int abc_btn_radio_to_on_mtrl_000 = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int abc_btn_radio_to_on_mtrl_015 = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int abc_btn_switch_to_on_mtrl_00001 = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int abc_btn_switch_to_on_mtrl_00012 = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int abc_cab_background_internal_bg = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int abc_cab_background_top_material = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int abc_cab_background_top_mtrl_alpha = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int abc_control_background_material = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int abc_dialog_material_background = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int abc_edit_text_material = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int abc_ic_ab_back_material = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int abc_ic_arrow_drop_right_black_24dp = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int abc_ic_clear_material = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int abc_ic_commit_search_api_mtrl_alpha = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int abc_ic_go_search_api_material = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int abc_ic_menu_copy_mtrl_am_alpha = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int abc_ic_menu_cut_mtrl_alpha = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int abc_ic_menu_overflow_material = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int abc_ic_menu_paste_mtrl_am_alpha = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int abc_ic_menu_selectall_mtrl_alpha = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int abc_ic_menu_share_mtrl_alpha = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int abc_ic_search_api_material = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int abc_ic_star_black_16dp = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int abc_ic_star_black_36dp = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int abc_ic_star_black_48dp = 2130837537;
			
			// aapt resource value: 0x7f020022
			public const int abc_ic_star_half_black_16dp = 2130837538;
			
			// aapt resource value: 0x7f020023
			public const int abc_ic_star_half_black_36dp = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int abc_ic_star_half_black_48dp = 2130837540;
			
			// aapt resource value: 0x7f020025
			public const int abc_ic_voice_search_api_material = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int abc_item_background_holo_dark = 2130837542;
			
			// aapt resource value: 0x7f020027
			public const int abc_item_background_holo_light = 2130837543;
			
			// aapt resource value: 0x7f020028
			public const int abc_list_divider_mtrl_alpha = 2130837544;
			
			// aapt resource value: 0x7f020029
			public const int abc_list_focused_holo = 2130837545;
			
			// aapt resource value: 0x7f02002a
			public const int abc_list_longpressed_holo = 2130837546;
			
			// aapt resource value: 0x7f02002b
			public const int abc_list_pressed_holo_dark = 2130837547;
			
			// aapt resource value: 0x7f02002c
			public const int abc_list_pressed_holo_light = 2130837548;
			
			// aapt resource value: 0x7f02002d
			public const int abc_list_selector_background_transition_holo_dark = 2130837549;
			
			// aapt resource value: 0x7f02002e
			public const int abc_list_selector_background_transition_holo_light = 2130837550;
			
			// aapt resource value: 0x7f02002f
			public const int abc_list_selector_disabled_holo_dark = 2130837551;
			
			// aapt resource value: 0x7f020030
			public const int abc_list_selector_disabled_holo_light = 2130837552;
			
			// aapt resource value: 0x7f020031
			public const int abc_list_selector_holo_dark = 2130837553;
			
			// aapt resource value: 0x7f020032
			public const int abc_list_selector_holo_light = 2130837554;
			
			// aapt resource value: 0x7f020033
			public const int abc_menu_hardkey_panel_mtrl_mult = 2130837555;
			
			// aapt resource value: 0x7f020034
			public const int abc_popup_background_mtrl_mult = 2130837556;
			
			// aapt resource value: 0x7f020035
			public const int abc_ratingbar_indicator_material = 2130837557;
			
			// aapt resource value: 0x7f020036
			public const int abc_ratingbar_material = 2130837558;
			
			// aapt resource value: 0x7f020037
			public const int abc_ratingbar_small_material = 2130837559;
			
			// aapt resource value: 0x7f020038
			public const int abc_scrubber_control_off_mtrl_alpha = 2130837560;
			
			// aapt resource value: 0x7f020039
			public const int abc_scrubber_control_to_pressed_mtrl_000 = 2130837561;
			
			// aapt resource value: 0x7f02003a
			public const int abc_scrubber_control_to_pressed_mtrl_005 = 2130837562;
			
			// aapt resource value: 0x7f02003b
			public const int abc_scrubber_primary_mtrl_alpha = 2130837563;
			
			// aapt resource value: 0x7f02003c
			public const int abc_scrubber_track_mtrl_alpha = 2130837564;
			
			// aapt resource value: 0x7f02003d
			public const int abc_seekbar_thumb_material = 2130837565;
			
			// aapt resource value: 0x7f02003e
			public const int abc_seekbar_tick_mark_material = 2130837566;
			
			// aapt resource value: 0x7f02003f
			public const int abc_seekbar_track_material = 2130837567;
			
			// aapt resource value: 0x7f020040
			public const int abc_spinner_mtrl_am_alpha = 2130837568;
			
			// aapt resource value: 0x7f020041
			public const int abc_spinner_textfield_background_material = 2130837569;
			
			// aapt resource value: 0x7f020042
			public const int abc_switch_thumb_material = 2130837570;
			
			// aapt resource value: 0x7f020043
			public const int abc_switch_track_mtrl_alpha = 2130837571;
			
			// aapt resource value: 0x7f020044
			public const int abc_tab_indicator_material = 2130837572;
			
			// aapt resource value: 0x7f020045
			public const int abc_tab_indicator_mtrl_alpha = 2130837573;
			
			// aapt resource value: 0x7f020046
			public const int abc_text_cursor_material = 2130837574;
			
			// aapt resource value: 0x7f020047
			public const int abc_text_select_handle_left_mtrl_dark = 2130837575;
			
			// aapt resource value: 0x7f020048
			public const int abc_text_select_handle_left_mtrl_light = 2130837576;
			
			// aapt resource value: 0x7f020049
			public const int abc_text_select_handle_middle_mtrl_dark = 2130837577;
			
			// aapt resource value: 0x7f02004a
			public const int abc_text_select_handle_middle_mtrl_light = 2130837578;
			
			// aapt resource value: 0x7f02004b
			public const int abc_text_select_handle_right_mtrl_dark = 2130837579;
			
			// aapt resource value: 0x7f02004c
			public const int abc_text_select_handle_right_mtrl_light = 2130837580;
			
			// aapt resource value: 0x7f02004d
			public const int abc_textfield_activated_mtrl_alpha = 2130837581;
			
			// aapt resource value: 0x7f02004e
			public const int abc_textfield_default_mtrl_alpha = 2130837582;
			
			// aapt resource value: 0x7f02004f
			public const int abc_textfield_search_activated_mtrl_alpha = 2130837583;
			
			// aapt resource value: 0x7f020050
			public const int abc_textfield_search_default_mtrl_alpha = 2130837584;
			
			// aapt resource value: 0x7f020051
			public const int abc_textfield_search_material = 2130837585;
			
			// aapt resource value: 0x7f020052
			public const int abc_vector_test = 2130837586;
			
			// aapt resource value: 0x7f020053
			public const int accept = 2130837587;
			
			// aapt resource value: 0x7f020054
			public const int add_user = 2130837588;
			
			// aapt resource value: 0x7f020055
			public const int audio_check = 2130837589;
			
			// aapt resource value: 0x7f020056
			public const int audio_rec_check = 2130837590;
			
			// aapt resource value: 0x7f020057
			public const int audio_rec_play_check = 2130837591;
			
			// aapt resource value: 0x7f020058
			public const int avd_hide_password = 2130837592;
			
			// aapt resource value: 0x7f0205f3
			public const int avd_hide_password_1 = 2130839027;
			
			// aapt resource value: 0x7f0205f4
			public const int avd_hide_password_2 = 2130839028;
			
			// aapt resource value: 0x7f0205f5
			public const int avd_hide_password_3 = 2130839029;
			
			// aapt resource value: 0x7f020059
			public const int avd_show_password = 2130837593;
			
			// aapt resource value: 0x7f0205f6
			public const int avd_show_password_1 = 2130839030;
			
			// aapt resource value: 0x7f0205f7
			public const int avd_show_password_2 = 2130839031;
			
			// aapt resource value: 0x7f0205f8
			public const int avd_show_password_3 = 2130839032;
			
			// aapt resource value: 0x7f02005a
			public const int back = 2130837594;
			
			// aapt resource value: 0x7f02005b
			public const int BookmarkBorder = 2130837595;
			
			// aapt resource value: 0x7f02005c
			public const int btn_color_red = 2130837596;
			
			// aapt resource value: 0x7f02005d
			public const int btn_corners = 2130837597;
			
			// aapt resource value: 0x7f02005e
			public const int btnbgd = 2130837598;
			
			// aapt resource value: 0x7f02005f
			public const int btnRoundedCorners = 2130837599;
			
			// aapt resource value: 0x7f020060
			public const int builtinSearchEntry = 2130837600;
			
			// aapt resource value: 0x7f020061
			public const int call_accept = 2130837601;
			
			// aapt resource value: 0x7f020062
			public const int call_end = 2130837602;
			
			// aapt resource value: 0x7f020063
			public const int calladd = 2130837603;
			
			// aapt resource value: 0x7f020064
			public const int calladd_blue = 2130837604;
			
			// aapt resource value: 0x7f020065
			public const int cancel = 2130837605;
			
			// aapt resource value: 0x7f020066
			public const int CheckableMaterialColor = 2130837606;
			
			// aapt resource value: 0x7f020067
			public const int checkgreen = 2130837607;
			
			// aapt resource value: 0x7f020068
			public const int checkred = 2130837608;
			
			// aapt resource value: 0x7f020069
			public const int checkwhite = 2130837609;
			
			// aapt resource value: 0x7f02006a
			public const int circle = 2130837610;
			
			// aapt resource value: 0x7f02006b
			public const int circle_shape = 2130837611;
			
			// aapt resource value: 0x7f02006c
			public const int circular_progress_bar = 2130837612;
			
			// aapt resource value: 0x7f02006d
			public const int close = 2130837613;
			
			// aapt resource value: 0x7f02006e
			public const int colorButton = 2130837614;
			
			// aapt resource value: 0x7f02006f
			public const int common_full_open_on_phone = 2130837615;
			
			// aapt resource value: 0x7f020070
			public const int common_google_signin_btn_icon_dark = 2130837616;
			
			// aapt resource value: 0x7f020071
			public const int common_google_signin_btn_icon_dark_focused = 2130837617;
			
			// aapt resource value: 0x7f020072
			public const int common_google_signin_btn_icon_dark_normal = 2130837618;
			
			// aapt resource value: 0x7f020073
			public const int common_google_signin_btn_icon_dark_normal_background = 2130837619;
			
			// aapt resource value: 0x7f020074
			public const int common_google_signin_btn_icon_disabled = 2130837620;
			
			// aapt resource value: 0x7f020075
			public const int common_google_signin_btn_icon_light = 2130837621;
			
			// aapt resource value: 0x7f020076
			public const int common_google_signin_btn_icon_light_focused = 2130837622;
			
			// aapt resource value: 0x7f020077
			public const int common_google_signin_btn_icon_light_normal = 2130837623;
			
			// aapt resource value: 0x7f020078
			public const int common_google_signin_btn_icon_light_normal_background = 2130837624;
			
			// aapt resource value: 0x7f020079
			public const int common_google_signin_btn_text_dark = 2130837625;
			
			// aapt resource value: 0x7f02007a
			public const int common_google_signin_btn_text_dark_focused = 2130837626;
			
			// aapt resource value: 0x7f02007b
			public const int common_google_signin_btn_text_dark_normal = 2130837627;
			
			// aapt resource value: 0x7f02007c
			public const int common_google_signin_btn_text_dark_normal_background = 2130837628;
			
			// aapt resource value: 0x7f02007d
			public const int common_google_signin_btn_text_disabled = 2130837629;
			
			// aapt resource value: 0x7f02007e
			public const int common_google_signin_btn_text_light = 2130837630;
			
			// aapt resource value: 0x7f02007f
			public const int common_google_signin_btn_text_light_focused = 2130837631;
			
			// aapt resource value: 0x7f020080
			public const int common_google_signin_btn_text_light_normal = 2130837632;
			
			// aapt resource value: 0x7f020081
			public const int common_google_signin_btn_text_light_normal_background = 2130837633;
			
			// aapt resource value: 0x7f020082
			public const int contImage = 2130837634;
			
			// aapt resource value: 0x7f020083
			public const int crop_circle = 2130837635;
			
			// aapt resource value: 0x7f020084
			public const int curserstyle = 2130837636;
			
			// aapt resource value: 0x7f020085
			public const int decline = 2130837637;
			
			// aapt resource value: 0x7f020086
			public const int design_bottom_navigation_item_background = 2130837638;
			
			// aapt resource value: 0x7f020087
			public const int design_fab_background = 2130837639;
			
			// aapt resource value: 0x7f020088
			public const int design_ic_visibility = 2130837640;
			
			// aapt resource value: 0x7f020089
			public const int design_ic_visibility_off = 2130837641;
			
			// aapt resource value: 0x7f02008a
			public const int design_password_eye = 2130837642;
			
			// aapt resource value: 0x7f02008b
			public const int design_snackbar_background = 2130837643;
			
			// aapt resource value: 0x7f02008c
			public const int edittext_white_border = 2130837644;
			
			// aapt resource value: 0x7f02008d
			public const int edittextbg = 2130837645;
			
			// aapt resource value: 0x7f02008e
			public const int edittextborder = 2130837646;
			
			// aapt resource value: 0x7f02008f
			public const int edittextPageCount = 2130837647;
			
			// aapt resource value: 0x7f020090
			public const int emoji_0023 = 2130837648;
			
			// aapt resource value: 0x7f020091
			public const int emoji_0030 = 2130837649;
			
			// aapt resource value: 0x7f020092
			public const int emoji_0031 = 2130837650;
			
			// aapt resource value: 0x7f020093
			public const int emoji_0032 = 2130837651;
			
			// aapt resource value: 0x7f020094
			public const int emoji_0033 = 2130837652;
			
			// aapt resource value: 0x7f020095
			public const int emoji_0034 = 2130837653;
			
			// aapt resource value: 0x7f020096
			public const int emoji_0035 = 2130837654;
			
			// aapt resource value: 0x7f020097
			public const int emoji_0036 = 2130837655;
			
			// aapt resource value: 0x7f020098
			public const int emoji_0037 = 2130837656;
			
			// aapt resource value: 0x7f020099
			public const int emoji_0038 = 2130837657;
			
			// aapt resource value: 0x7f02009a
			public const int emoji_0039 = 2130837658;
			
			// aapt resource value: 0x7f02009b
			public const int emoji_00a9 = 2130837659;
			
			// aapt resource value: 0x7f02009c
			public const int emoji_00ae = 2130837660;
			
			// aapt resource value: 0x7f02009d
			public const int emoji_1f004 = 2130837661;
			
			// aapt resource value: 0x7f02009e
			public const int emoji_1f0cf = 2130837662;
			
			// aapt resource value: 0x7f02009f
			public const int emoji_1f170 = 2130837663;
			
			// aapt resource value: 0x7f0200a0
			public const int emoji_1f171 = 2130837664;
			
			// aapt resource value: 0x7f0200a1
			public const int emoji_1f17e = 2130837665;
			
			// aapt resource value: 0x7f0200a2
			public const int emoji_1f17f = 2130837666;
			
			// aapt resource value: 0x7f0200a3
			public const int emoji_1f18e = 2130837667;
			
			// aapt resource value: 0x7f0200a4
			public const int emoji_1f191 = 2130837668;
			
			// aapt resource value: 0x7f0200a5
			public const int emoji_1f192 = 2130837669;
			
			// aapt resource value: 0x7f0200a6
			public const int emoji_1f193 = 2130837670;
			
			// aapt resource value: 0x7f0200a7
			public const int emoji_1f194 = 2130837671;
			
			// aapt resource value: 0x7f0200a8
			public const int emoji_1f195 = 2130837672;
			
			// aapt resource value: 0x7f0200a9
			public const int emoji_1f196 = 2130837673;
			
			// aapt resource value: 0x7f0200aa
			public const int emoji_1f197 = 2130837674;
			
			// aapt resource value: 0x7f0200ab
			public const int emoji_1f198 = 2130837675;
			
			// aapt resource value: 0x7f0200ac
			public const int emoji_1f199 = 2130837676;
			
			// aapt resource value: 0x7f0200ad
			public const int emoji_1f19a = 2130837677;
			
			// aapt resource value: 0x7f0200ae
			public const int emoji_1f1e8_1f1f3 = 2130837678;
			
			// aapt resource value: 0x7f0200af
			public const int emoji_1f1e9_1f1ea = 2130837679;
			
			// aapt resource value: 0x7f0200b0
			public const int emoji_1f1ea_1f1f8 = 2130837680;
			
			// aapt resource value: 0x7f0200b1
			public const int emoji_1f1eb_1f1f7 = 2130837681;
			
			// aapt resource value: 0x7f0200b2
			public const int emoji_1f1ec_1f1e7 = 2130837682;
			
			// aapt resource value: 0x7f0200b3
			public const int emoji_1f1ee_1f1f9 = 2130837683;
			
			// aapt resource value: 0x7f0200b4
			public const int emoji_1f1ef_1f1f5 = 2130837684;
			
			// aapt resource value: 0x7f0200b5
			public const int emoji_1f1f0_1f1f7 = 2130837685;
			
			// aapt resource value: 0x7f0200b6
			public const int emoji_1f1f7_1f1fa = 2130837686;
			
			// aapt resource value: 0x7f0200b7
			public const int emoji_1f1fa_1f1f8 = 2130837687;
			
			// aapt resource value: 0x7f0200b8
			public const int emoji_1f201 = 2130837688;
			
			// aapt resource value: 0x7f0200b9
			public const int emoji_1f202 = 2130837689;
			
			// aapt resource value: 0x7f0200ba
			public const int emoji_1f21a = 2130837690;
			
			// aapt resource value: 0x7f0200bb
			public const int emoji_1f22f = 2130837691;
			
			// aapt resource value: 0x7f0200bc
			public const int emoji_1f232 = 2130837692;
			
			// aapt resource value: 0x7f0200bd
			public const int emoji_1f233 = 2130837693;
			
			// aapt resource value: 0x7f0200be
			public const int emoji_1f234 = 2130837694;
			
			// aapt resource value: 0x7f0200bf
			public const int emoji_1f235 = 2130837695;
			
			// aapt resource value: 0x7f0200c0
			public const int emoji_1f236 = 2130837696;
			
			// aapt resource value: 0x7f0200c1
			public const int emoji_1f237 = 2130837697;
			
			// aapt resource value: 0x7f0200c2
			public const int emoji_1f238 = 2130837698;
			
			// aapt resource value: 0x7f0200c3
			public const int emoji_1f239 = 2130837699;
			
			// aapt resource value: 0x7f0200c4
			public const int emoji_1f23a = 2130837700;
			
			// aapt resource value: 0x7f0200c5
			public const int emoji_1f250 = 2130837701;
			
			// aapt resource value: 0x7f0200c6
			public const int emoji_1f251 = 2130837702;
			
			// aapt resource value: 0x7f0200c7
			public const int emoji_1f300 = 2130837703;
			
			// aapt resource value: 0x7f0200c8
			public const int emoji_1f301 = 2130837704;
			
			// aapt resource value: 0x7f0200c9
			public const int emoji_1f302 = 2130837705;
			
			// aapt resource value: 0x7f0200ca
			public const int emoji_1f303 = 2130837706;
			
			// aapt resource value: 0x7f0200cb
			public const int emoji_1f304 = 2130837707;
			
			// aapt resource value: 0x7f0200cc
			public const int emoji_1f305 = 2130837708;
			
			// aapt resource value: 0x7f0200cd
			public const int emoji_1f306 = 2130837709;
			
			// aapt resource value: 0x7f0200ce
			public const int emoji_1f307 = 2130837710;
			
			// aapt resource value: 0x7f0200cf
			public const int emoji_1f308 = 2130837711;
			
			// aapt resource value: 0x7f0200d0
			public const int emoji_1f309 = 2130837712;
			
			// aapt resource value: 0x7f0200d1
			public const int emoji_1f30a = 2130837713;
			
			// aapt resource value: 0x7f0200d2
			public const int emoji_1f30b = 2130837714;
			
			// aapt resource value: 0x7f0200d3
			public const int emoji_1f30c = 2130837715;
			
			// aapt resource value: 0x7f0200d4
			public const int emoji_1f30d = 2130837716;
			
			// aapt resource value: 0x7f0200d5
			public const int emoji_1f30e = 2130837717;
			
			// aapt resource value: 0x7f0200d6
			public const int emoji_1f30f = 2130837718;
			
			// aapt resource value: 0x7f0200d7
			public const int emoji_1f310 = 2130837719;
			
			// aapt resource value: 0x7f0200d8
			public const int emoji_1f311 = 2130837720;
			
			// aapt resource value: 0x7f0200d9
			public const int emoji_1f312 = 2130837721;
			
			// aapt resource value: 0x7f0200da
			public const int emoji_1f313 = 2130837722;
			
			// aapt resource value: 0x7f0200db
			public const int emoji_1f314 = 2130837723;
			
			// aapt resource value: 0x7f0200dc
			public const int emoji_1f315 = 2130837724;
			
			// aapt resource value: 0x7f0200dd
			public const int emoji_1f316 = 2130837725;
			
			// aapt resource value: 0x7f0200de
			public const int emoji_1f317 = 2130837726;
			
			// aapt resource value: 0x7f0200df
			public const int emoji_1f318 = 2130837727;
			
			// aapt resource value: 0x7f0200e0
			public const int emoji_1f319 = 2130837728;
			
			// aapt resource value: 0x7f0200e1
			public const int emoji_1f31a = 2130837729;
			
			// aapt resource value: 0x7f0200e2
			public const int emoji_1f31b = 2130837730;
			
			// aapt resource value: 0x7f0200e3
			public const int emoji_1f31c = 2130837731;
			
			// aapt resource value: 0x7f0200e4
			public const int emoji_1f31d = 2130837732;
			
			// aapt resource value: 0x7f0200e5
			public const int emoji_1f31e = 2130837733;
			
			// aapt resource value: 0x7f0200e6
			public const int emoji_1f31f = 2130837734;
			
			// aapt resource value: 0x7f0200e7
			public const int emoji_1f330 = 2130837735;
			
			// aapt resource value: 0x7f0200e8
			public const int emoji_1f331 = 2130837736;
			
			// aapt resource value: 0x7f0200e9
			public const int emoji_1f332 = 2130837737;
			
			// aapt resource value: 0x7f0200ea
			public const int emoji_1f333 = 2130837738;
			
			// aapt resource value: 0x7f0200eb
			public const int emoji_1f334 = 2130837739;
			
			// aapt resource value: 0x7f0200ec
			public const int emoji_1f335 = 2130837740;
			
			// aapt resource value: 0x7f0200ed
			public const int emoji_1f337 = 2130837741;
			
			// aapt resource value: 0x7f0200ee
			public const int emoji_1f338 = 2130837742;
			
			// aapt resource value: 0x7f0200ef
			public const int emoji_1f339 = 2130837743;
			
			// aapt resource value: 0x7f0200f0
			public const int emoji_1f33a = 2130837744;
			
			// aapt resource value: 0x7f0200f1
			public const int emoji_1f33b = 2130837745;
			
			// aapt resource value: 0x7f0200f2
			public const int emoji_1f33c = 2130837746;
			
			// aapt resource value: 0x7f0200f3
			public const int emoji_1f33d = 2130837747;
			
			// aapt resource value: 0x7f0200f4
			public const int emoji_1f33e = 2130837748;
			
			// aapt resource value: 0x7f0200f5
			public const int emoji_1f33f = 2130837749;
			
			// aapt resource value: 0x7f0200f6
			public const int emoji_1f340 = 2130837750;
			
			// aapt resource value: 0x7f0200f7
			public const int emoji_1f341 = 2130837751;
			
			// aapt resource value: 0x7f0200f8
			public const int emoji_1f342 = 2130837752;
			
			// aapt resource value: 0x7f0200f9
			public const int emoji_1f343 = 2130837753;
			
			// aapt resource value: 0x7f0200fa
			public const int emoji_1f344 = 2130837754;
			
			// aapt resource value: 0x7f0200fb
			public const int emoji_1f345 = 2130837755;
			
			// aapt resource value: 0x7f0200fc
			public const int emoji_1f346 = 2130837756;
			
			// aapt resource value: 0x7f0200fd
			public const int emoji_1f347 = 2130837757;
			
			// aapt resource value: 0x7f0200fe
			public const int emoji_1f348 = 2130837758;
			
			// aapt resource value: 0x7f0200ff
			public const int emoji_1f349 = 2130837759;
			
			// aapt resource value: 0x7f020100
			public const int emoji_1f34a = 2130837760;
			
			// aapt resource value: 0x7f020101
			public const int emoji_1f34b = 2130837761;
			
			// aapt resource value: 0x7f020102
			public const int emoji_1f34c = 2130837762;
			
			// aapt resource value: 0x7f020103
			public const int emoji_1f34d = 2130837763;
			
			// aapt resource value: 0x7f020104
			public const int emoji_1f34e = 2130837764;
			
			// aapt resource value: 0x7f020105
			public const int emoji_1f34f = 2130837765;
			
			// aapt resource value: 0x7f020106
			public const int emoji_1f350 = 2130837766;
			
			// aapt resource value: 0x7f020107
			public const int emoji_1f351 = 2130837767;
			
			// aapt resource value: 0x7f020108
			public const int emoji_1f352 = 2130837768;
			
			// aapt resource value: 0x7f020109
			public const int emoji_1f353 = 2130837769;
			
			// aapt resource value: 0x7f02010a
			public const int emoji_1f354 = 2130837770;
			
			// aapt resource value: 0x7f02010b
			public const int emoji_1f355 = 2130837771;
			
			// aapt resource value: 0x7f02010c
			public const int emoji_1f356 = 2130837772;
			
			// aapt resource value: 0x7f02010d
			public const int emoji_1f357 = 2130837773;
			
			// aapt resource value: 0x7f02010e
			public const int emoji_1f358 = 2130837774;
			
			// aapt resource value: 0x7f02010f
			public const int emoji_1f359 = 2130837775;
			
			// aapt resource value: 0x7f020110
			public const int emoji_1f35a = 2130837776;
			
			// aapt resource value: 0x7f020111
			public const int emoji_1f35b = 2130837777;
			
			// aapt resource value: 0x7f020112
			public const int emoji_1f35c = 2130837778;
			
			// aapt resource value: 0x7f020113
			public const int emoji_1f35d = 2130837779;
			
			// aapt resource value: 0x7f020114
			public const int emoji_1f35e = 2130837780;
			
			// aapt resource value: 0x7f020115
			public const int emoji_1f35f = 2130837781;
			
			// aapt resource value: 0x7f020116
			public const int emoji_1f360 = 2130837782;
			
			// aapt resource value: 0x7f020117
			public const int emoji_1f361 = 2130837783;
			
			// aapt resource value: 0x7f020118
			public const int emoji_1f362 = 2130837784;
			
			// aapt resource value: 0x7f020119
			public const int emoji_1f363 = 2130837785;
			
			// aapt resource value: 0x7f02011a
			public const int emoji_1f364 = 2130837786;
			
			// aapt resource value: 0x7f02011b
			public const int emoji_1f365 = 2130837787;
			
			// aapt resource value: 0x7f02011c
			public const int emoji_1f366 = 2130837788;
			
			// aapt resource value: 0x7f02011d
			public const int emoji_1f367 = 2130837789;
			
			// aapt resource value: 0x7f02011e
			public const int emoji_1f368 = 2130837790;
			
			// aapt resource value: 0x7f02011f
			public const int emoji_1f369 = 2130837791;
			
			// aapt resource value: 0x7f020120
			public const int emoji_1f36a = 2130837792;
			
			// aapt resource value: 0x7f020121
			public const int emoji_1f36b = 2130837793;
			
			// aapt resource value: 0x7f020122
			public const int emoji_1f36c = 2130837794;
			
			// aapt resource value: 0x7f020123
			public const int emoji_1f36d = 2130837795;
			
			// aapt resource value: 0x7f020124
			public const int emoji_1f36e = 2130837796;
			
			// aapt resource value: 0x7f020125
			public const int emoji_1f36f = 2130837797;
			
			// aapt resource value: 0x7f020126
			public const int emoji_1f370 = 2130837798;
			
			// aapt resource value: 0x7f020127
			public const int emoji_1f371 = 2130837799;
			
			// aapt resource value: 0x7f020128
			public const int emoji_1f372 = 2130837800;
			
			// aapt resource value: 0x7f020129
			public const int emoji_1f373 = 2130837801;
			
			// aapt resource value: 0x7f02012a
			public const int emoji_1f374 = 2130837802;
			
			// aapt resource value: 0x7f02012b
			public const int emoji_1f375 = 2130837803;
			
			// aapt resource value: 0x7f02012c
			public const int emoji_1f376 = 2130837804;
			
			// aapt resource value: 0x7f02012d
			public const int emoji_1f377 = 2130837805;
			
			// aapt resource value: 0x7f02012e
			public const int emoji_1f378 = 2130837806;
			
			// aapt resource value: 0x7f02012f
			public const int emoji_1f379 = 2130837807;
			
			// aapt resource value: 0x7f020130
			public const int emoji_1f37a = 2130837808;
			
			// aapt resource value: 0x7f020131
			public const int emoji_1f37b = 2130837809;
			
			// aapt resource value: 0x7f020132
			public const int emoji_1f37c = 2130837810;
			
			// aapt resource value: 0x7f020133
			public const int emoji_1f380 = 2130837811;
			
			// aapt resource value: 0x7f020134
			public const int emoji_1f381 = 2130837812;
			
			// aapt resource value: 0x7f020135
			public const int emoji_1f382 = 2130837813;
			
			// aapt resource value: 0x7f020136
			public const int emoji_1f383 = 2130837814;
			
			// aapt resource value: 0x7f020137
			public const int emoji_1f384 = 2130837815;
			
			// aapt resource value: 0x7f020138
			public const int emoji_1f385 = 2130837816;
			
			// aapt resource value: 0x7f020139
			public const int emoji_1f386 = 2130837817;
			
			// aapt resource value: 0x7f02013a
			public const int emoji_1f387 = 2130837818;
			
			// aapt resource value: 0x7f02013b
			public const int emoji_1f388 = 2130837819;
			
			// aapt resource value: 0x7f02013c
			public const int emoji_1f389 = 2130837820;
			
			// aapt resource value: 0x7f02013d
			public const int emoji_1f38a = 2130837821;
			
			// aapt resource value: 0x7f02013e
			public const int emoji_1f38b = 2130837822;
			
			// aapt resource value: 0x7f02013f
			public const int emoji_1f38c = 2130837823;
			
			// aapt resource value: 0x7f020140
			public const int emoji_1f38d = 2130837824;
			
			// aapt resource value: 0x7f020141
			public const int emoji_1f38e = 2130837825;
			
			// aapt resource value: 0x7f020142
			public const int emoji_1f38f = 2130837826;
			
			// aapt resource value: 0x7f020143
			public const int emoji_1f390 = 2130837827;
			
			// aapt resource value: 0x7f020144
			public const int emoji_1f391 = 2130837828;
			
			// aapt resource value: 0x7f020145
			public const int emoji_1f392 = 2130837829;
			
			// aapt resource value: 0x7f020146
			public const int emoji_1f393 = 2130837830;
			
			// aapt resource value: 0x7f020147
			public const int emoji_1f3a0 = 2130837831;
			
			// aapt resource value: 0x7f020148
			public const int emoji_1f3a1 = 2130837832;
			
			// aapt resource value: 0x7f020149
			public const int emoji_1f3a2 = 2130837833;
			
			// aapt resource value: 0x7f02014a
			public const int emoji_1f3a3 = 2130837834;
			
			// aapt resource value: 0x7f02014b
			public const int emoji_1f3a4 = 2130837835;
			
			// aapt resource value: 0x7f02014c
			public const int emoji_1f3a5 = 2130837836;
			
			// aapt resource value: 0x7f02014d
			public const int emoji_1f3a6 = 2130837837;
			
			// aapt resource value: 0x7f02014e
			public const int emoji_1f3a7 = 2130837838;
			
			// aapt resource value: 0x7f02014f
			public const int emoji_1f3a8 = 2130837839;
			
			// aapt resource value: 0x7f020150
			public const int emoji_1f3a9 = 2130837840;
			
			// aapt resource value: 0x7f020151
			public const int emoji_1f3aa = 2130837841;
			
			// aapt resource value: 0x7f020152
			public const int emoji_1f3ab = 2130837842;
			
			// aapt resource value: 0x7f020153
			public const int emoji_1f3ac = 2130837843;
			
			// aapt resource value: 0x7f020154
			public const int emoji_1f3ad = 2130837844;
			
			// aapt resource value: 0x7f020155
			public const int emoji_1f3ae = 2130837845;
			
			// aapt resource value: 0x7f020156
			public const int emoji_1f3af = 2130837846;
			
			// aapt resource value: 0x7f020157
			public const int emoji_1f3b0 = 2130837847;
			
			// aapt resource value: 0x7f020158
			public const int emoji_1f3b1 = 2130837848;
			
			// aapt resource value: 0x7f020159
			public const int emoji_1f3b2 = 2130837849;
			
			// aapt resource value: 0x7f02015a
			public const int emoji_1f3b3 = 2130837850;
			
			// aapt resource value: 0x7f02015b
			public const int emoji_1f3b4 = 2130837851;
			
			// aapt resource value: 0x7f02015c
			public const int emoji_1f3b5 = 2130837852;
			
			// aapt resource value: 0x7f02015d
			public const int emoji_1f3b6 = 2130837853;
			
			// aapt resource value: 0x7f02015e
			public const int emoji_1f3b7 = 2130837854;
			
			// aapt resource value: 0x7f02015f
			public const int emoji_1f3b8 = 2130837855;
			
			// aapt resource value: 0x7f020160
			public const int emoji_1f3b9 = 2130837856;
			
			// aapt resource value: 0x7f020161
			public const int emoji_1f3ba = 2130837857;
			
			// aapt resource value: 0x7f020162
			public const int emoji_1f3bb = 2130837858;
			
			// aapt resource value: 0x7f020163
			public const int emoji_1f3bc = 2130837859;
			
			// aapt resource value: 0x7f020164
			public const int emoji_1f3bd = 2130837860;
			
			// aapt resource value: 0x7f020165
			public const int emoji_1f3be = 2130837861;
			
			// aapt resource value: 0x7f020166
			public const int emoji_1f3bf = 2130837862;
			
			// aapt resource value: 0x7f020167
			public const int emoji_1f3c0 = 2130837863;
			
			// aapt resource value: 0x7f020168
			public const int emoji_1f3c1 = 2130837864;
			
			// aapt resource value: 0x7f020169
			public const int emoji_1f3c2 = 2130837865;
			
			// aapt resource value: 0x7f02016a
			public const int emoji_1f3c3 = 2130837866;
			
			// aapt resource value: 0x7f02016b
			public const int emoji_1f3c4 = 2130837867;
			
			// aapt resource value: 0x7f02016c
			public const int emoji_1f3c6 = 2130837868;
			
			// aapt resource value: 0x7f02016d
			public const int emoji_1f3c7 = 2130837869;
			
			// aapt resource value: 0x7f02016e
			public const int emoji_1f3c8 = 2130837870;
			
			// aapt resource value: 0x7f02016f
			public const int emoji_1f3c9 = 2130837871;
			
			// aapt resource value: 0x7f020170
			public const int emoji_1f3ca = 2130837872;
			
			// aapt resource value: 0x7f020171
			public const int emoji_1f3e0 = 2130837873;
			
			// aapt resource value: 0x7f020172
			public const int emoji_1f3e1 = 2130837874;
			
			// aapt resource value: 0x7f020173
			public const int emoji_1f3e2 = 2130837875;
			
			// aapt resource value: 0x7f020174
			public const int emoji_1f3e3 = 2130837876;
			
			// aapt resource value: 0x7f020175
			public const int emoji_1f3e4 = 2130837877;
			
			// aapt resource value: 0x7f020176
			public const int emoji_1f3e5 = 2130837878;
			
			// aapt resource value: 0x7f020177
			public const int emoji_1f3e6 = 2130837879;
			
			// aapt resource value: 0x7f020178
			public const int emoji_1f3e7 = 2130837880;
			
			// aapt resource value: 0x7f020179
			public const int emoji_1f3e8 = 2130837881;
			
			// aapt resource value: 0x7f02017a
			public const int emoji_1f3e9 = 2130837882;
			
			// aapt resource value: 0x7f02017b
			public const int emoji_1f3ea = 2130837883;
			
			// aapt resource value: 0x7f02017c
			public const int emoji_1f3eb = 2130837884;
			
			// aapt resource value: 0x7f02017d
			public const int emoji_1f3ec = 2130837885;
			
			// aapt resource value: 0x7f02017e
			public const int emoji_1f3ed = 2130837886;
			
			// aapt resource value: 0x7f02017f
			public const int emoji_1f3ee = 2130837887;
			
			// aapt resource value: 0x7f020180
			public const int emoji_1f3ef = 2130837888;
			
			// aapt resource value: 0x7f020181
			public const int emoji_1f3f0 = 2130837889;
			
			// aapt resource value: 0x7f020182
			public const int emoji_1f400 = 2130837890;
			
			// aapt resource value: 0x7f020183
			public const int emoji_1f401 = 2130837891;
			
			// aapt resource value: 0x7f020184
			public const int emoji_1f402 = 2130837892;
			
			// aapt resource value: 0x7f020185
			public const int emoji_1f403 = 2130837893;
			
			// aapt resource value: 0x7f020186
			public const int emoji_1f404 = 2130837894;
			
			// aapt resource value: 0x7f020187
			public const int emoji_1f405 = 2130837895;
			
			// aapt resource value: 0x7f020188
			public const int emoji_1f406 = 2130837896;
			
			// aapt resource value: 0x7f020189
			public const int emoji_1f407 = 2130837897;
			
			// aapt resource value: 0x7f02018a
			public const int emoji_1f408 = 2130837898;
			
			// aapt resource value: 0x7f02018b
			public const int emoji_1f409 = 2130837899;
			
			// aapt resource value: 0x7f02018c
			public const int emoji_1f40a = 2130837900;
			
			// aapt resource value: 0x7f02018d
			public const int emoji_1f40b = 2130837901;
			
			// aapt resource value: 0x7f02018e
			public const int emoji_1f40c = 2130837902;
			
			// aapt resource value: 0x7f02018f
			public const int emoji_1f40d = 2130837903;
			
			// aapt resource value: 0x7f020190
			public const int emoji_1f40e = 2130837904;
			
			// aapt resource value: 0x7f020191
			public const int emoji_1f40f = 2130837905;
			
			// aapt resource value: 0x7f020192
			public const int emoji_1f410 = 2130837906;
			
			// aapt resource value: 0x7f020193
			public const int emoji_1f411 = 2130837907;
			
			// aapt resource value: 0x7f020194
			public const int emoji_1f412 = 2130837908;
			
			// aapt resource value: 0x7f020195
			public const int emoji_1f413 = 2130837909;
			
			// aapt resource value: 0x7f020196
			public const int emoji_1f414 = 2130837910;
			
			// aapt resource value: 0x7f020197
			public const int emoji_1f415 = 2130837911;
			
			// aapt resource value: 0x7f020198
			public const int emoji_1f416 = 2130837912;
			
			// aapt resource value: 0x7f020199
			public const int emoji_1f417 = 2130837913;
			
			// aapt resource value: 0x7f02019a
			public const int emoji_1f418 = 2130837914;
			
			// aapt resource value: 0x7f02019b
			public const int emoji_1f419 = 2130837915;
			
			// aapt resource value: 0x7f02019c
			public const int emoji_1f41a = 2130837916;
			
			// aapt resource value: 0x7f02019d
			public const int emoji_1f41b = 2130837917;
			
			// aapt resource value: 0x7f02019e
			public const int emoji_1f41c = 2130837918;
			
			// aapt resource value: 0x7f02019f
			public const int emoji_1f41d = 2130837919;
			
			// aapt resource value: 0x7f0201a0
			public const int emoji_1f41e = 2130837920;
			
			// aapt resource value: 0x7f0201a1
			public const int emoji_1f41f = 2130837921;
			
			// aapt resource value: 0x7f0201a2
			public const int emoji_1f420 = 2130837922;
			
			// aapt resource value: 0x7f0201a3
			public const int emoji_1f421 = 2130837923;
			
			// aapt resource value: 0x7f0201a4
			public const int emoji_1f422 = 2130837924;
			
			// aapt resource value: 0x7f0201a5
			public const int emoji_1f423 = 2130837925;
			
			// aapt resource value: 0x7f0201a6
			public const int emoji_1f424 = 2130837926;
			
			// aapt resource value: 0x7f0201a7
			public const int emoji_1f425 = 2130837927;
			
			// aapt resource value: 0x7f0201a8
			public const int emoji_1f426 = 2130837928;
			
			// aapt resource value: 0x7f0201a9
			public const int emoji_1f427 = 2130837929;
			
			// aapt resource value: 0x7f0201aa
			public const int emoji_1f428 = 2130837930;
			
			// aapt resource value: 0x7f0201ab
			public const int emoji_1f429 = 2130837931;
			
			// aapt resource value: 0x7f0201ac
			public const int emoji_1f42a = 2130837932;
			
			// aapt resource value: 0x7f0201ad
			public const int emoji_1f42b = 2130837933;
			
			// aapt resource value: 0x7f0201ae
			public const int emoji_1f42c = 2130837934;
			
			// aapt resource value: 0x7f0201af
			public const int emoji_1f42d = 2130837935;
			
			// aapt resource value: 0x7f0201b0
			public const int emoji_1f42e = 2130837936;
			
			// aapt resource value: 0x7f0201b1
			public const int emoji_1f42f = 2130837937;
			
			// aapt resource value: 0x7f0201b2
			public const int emoji_1f430 = 2130837938;
			
			// aapt resource value: 0x7f0201b3
			public const int emoji_1f431 = 2130837939;
			
			// aapt resource value: 0x7f0201b4
			public const int emoji_1f432 = 2130837940;
			
			// aapt resource value: 0x7f0201b5
			public const int emoji_1f433 = 2130837941;
			
			// aapt resource value: 0x7f0201b6
			public const int emoji_1f434 = 2130837942;
			
			// aapt resource value: 0x7f0201b7
			public const int emoji_1f435 = 2130837943;
			
			// aapt resource value: 0x7f0201b8
			public const int emoji_1f436 = 2130837944;
			
			// aapt resource value: 0x7f0201b9
			public const int emoji_1f437 = 2130837945;
			
			// aapt resource value: 0x7f0201ba
			public const int emoji_1f438 = 2130837946;
			
			// aapt resource value: 0x7f0201bb
			public const int emoji_1f439 = 2130837947;
			
			// aapt resource value: 0x7f0201bc
			public const int emoji_1f43a = 2130837948;
			
			// aapt resource value: 0x7f0201bd
			public const int emoji_1f43b = 2130837949;
			
			// aapt resource value: 0x7f0201be
			public const int emoji_1f43c = 2130837950;
			
			// aapt resource value: 0x7f0201bf
			public const int emoji_1f43d = 2130837951;
			
			// aapt resource value: 0x7f0201c0
			public const int emoji_1f43e = 2130837952;
			
			// aapt resource value: 0x7f0201c1
			public const int emoji_1f440 = 2130837953;
			
			// aapt resource value: 0x7f0201c2
			public const int emoji_1f442 = 2130837954;
			
			// aapt resource value: 0x7f0201c3
			public const int emoji_1f443 = 2130837955;
			
			// aapt resource value: 0x7f0201c4
			public const int emoji_1f444 = 2130837956;
			
			// aapt resource value: 0x7f0201c5
			public const int emoji_1f445 = 2130837957;
			
			// aapt resource value: 0x7f0201c6
			public const int emoji_1f446 = 2130837958;
			
			// aapt resource value: 0x7f0201c7
			public const int emoji_1f447 = 2130837959;
			
			// aapt resource value: 0x7f0201c8
			public const int emoji_1f448 = 2130837960;
			
			// aapt resource value: 0x7f0201c9
			public const int emoji_1f449 = 2130837961;
			
			// aapt resource value: 0x7f0201ca
			public const int emoji_1f44a = 2130837962;
			
			// aapt resource value: 0x7f0201cb
			public const int emoji_1f44b = 2130837963;
			
			// aapt resource value: 0x7f0201cc
			public const int emoji_1f44c = 2130837964;
			
			// aapt resource value: 0x7f0201cd
			public const int emoji_1f44d = 2130837965;
			
			// aapt resource value: 0x7f0201ce
			public const int emoji_1f44e = 2130837966;
			
			// aapt resource value: 0x7f0201cf
			public const int emoji_1f44f = 2130837967;
			
			// aapt resource value: 0x7f0201d0
			public const int emoji_1f450 = 2130837968;
			
			// aapt resource value: 0x7f0201d1
			public const int emoji_1f451 = 2130837969;
			
			// aapt resource value: 0x7f0201d2
			public const int emoji_1f452 = 2130837970;
			
			// aapt resource value: 0x7f0201d3
			public const int emoji_1f453 = 2130837971;
			
			// aapt resource value: 0x7f0201d4
			public const int emoji_1f454 = 2130837972;
			
			// aapt resource value: 0x7f0201d5
			public const int emoji_1f455 = 2130837973;
			
			// aapt resource value: 0x7f0201d6
			public const int emoji_1f456 = 2130837974;
			
			// aapt resource value: 0x7f0201d7
			public const int emoji_1f457 = 2130837975;
			
			// aapt resource value: 0x7f0201d8
			public const int emoji_1f458 = 2130837976;
			
			// aapt resource value: 0x7f0201d9
			public const int emoji_1f459 = 2130837977;
			
			// aapt resource value: 0x7f0201da
			public const int emoji_1f45a = 2130837978;
			
			// aapt resource value: 0x7f0201db
			public const int emoji_1f45b = 2130837979;
			
			// aapt resource value: 0x7f0201dc
			public const int emoji_1f45c = 2130837980;
			
			// aapt resource value: 0x7f0201dd
			public const int emoji_1f45d = 2130837981;
			
			// aapt resource value: 0x7f0201de
			public const int emoji_1f45e = 2130837982;
			
			// aapt resource value: 0x7f0201df
			public const int emoji_1f45f = 2130837983;
			
			// aapt resource value: 0x7f0201e0
			public const int emoji_1f460 = 2130837984;
			
			// aapt resource value: 0x7f0201e1
			public const int emoji_1f461 = 2130837985;
			
			// aapt resource value: 0x7f0201e2
			public const int emoji_1f462 = 2130837986;
			
			// aapt resource value: 0x7f0201e3
			public const int emoji_1f463 = 2130837987;
			
			// aapt resource value: 0x7f0201e4
			public const int emoji_1f464 = 2130837988;
			
			// aapt resource value: 0x7f0201e5
			public const int emoji_1f465 = 2130837989;
			
			// aapt resource value: 0x7f0201e6
			public const int emoji_1f466 = 2130837990;
			
			// aapt resource value: 0x7f0201e7
			public const int emoji_1f467 = 2130837991;
			
			// aapt resource value: 0x7f0201e8
			public const int emoji_1f468 = 2130837992;
			
			// aapt resource value: 0x7f0201e9
			public const int emoji_1f469 = 2130837993;
			
			// aapt resource value: 0x7f0201ea
			public const int emoji_1f46a = 2130837994;
			
			// aapt resource value: 0x7f0201eb
			public const int emoji_1f46b = 2130837995;
			
			// aapt resource value: 0x7f0201ec
			public const int emoji_1f46c = 2130837996;
			
			// aapt resource value: 0x7f0201ed
			public const int emoji_1f46d = 2130837997;
			
			// aapt resource value: 0x7f0201ee
			public const int emoji_1f46e = 2130837998;
			
			// aapt resource value: 0x7f0201ef
			public const int emoji_1f46f = 2130837999;
			
			// aapt resource value: 0x7f0201f0
			public const int emoji_1f470 = 2130838000;
			
			// aapt resource value: 0x7f0201f1
			public const int emoji_1f471 = 2130838001;
			
			// aapt resource value: 0x7f0201f2
			public const int emoji_1f472 = 2130838002;
			
			// aapt resource value: 0x7f0201f3
			public const int emoji_1f473 = 2130838003;
			
			// aapt resource value: 0x7f0201f4
			public const int emoji_1f474 = 2130838004;
			
			// aapt resource value: 0x7f0201f5
			public const int emoji_1f475 = 2130838005;
			
			// aapt resource value: 0x7f0201f6
			public const int emoji_1f476 = 2130838006;
			
			// aapt resource value: 0x7f0201f7
			public const int emoji_1f477 = 2130838007;
			
			// aapt resource value: 0x7f0201f8
			public const int emoji_1f478 = 2130838008;
			
			// aapt resource value: 0x7f0201f9
			public const int emoji_1f479 = 2130838009;
			
			// aapt resource value: 0x7f0201fa
			public const int emoji_1f47a = 2130838010;
			
			// aapt resource value: 0x7f0201fb
			public const int emoji_1f47b = 2130838011;
			
			// aapt resource value: 0x7f0201fc
			public const int emoji_1f47c = 2130838012;
			
			// aapt resource value: 0x7f0201fd
			public const int emoji_1f47d = 2130838013;
			
			// aapt resource value: 0x7f0201fe
			public const int emoji_1f47e = 2130838014;
			
			// aapt resource value: 0x7f0201ff
			public const int emoji_1f47f = 2130838015;
			
			// aapt resource value: 0x7f020200
			public const int emoji_1f480 = 2130838016;
			
			// aapt resource value: 0x7f020201
			public const int emoji_1f481 = 2130838017;
			
			// aapt resource value: 0x7f020202
			public const int emoji_1f482 = 2130838018;
			
			// aapt resource value: 0x7f020203
			public const int emoji_1f483 = 2130838019;
			
			// aapt resource value: 0x7f020204
			public const int emoji_1f484 = 2130838020;
			
			// aapt resource value: 0x7f020205
			public const int emoji_1f485 = 2130838021;
			
			// aapt resource value: 0x7f020206
			public const int emoji_1f486 = 2130838022;
			
			// aapt resource value: 0x7f020207
			public const int emoji_1f487 = 2130838023;
			
			// aapt resource value: 0x7f020208
			public const int emoji_1f488 = 2130838024;
			
			// aapt resource value: 0x7f020209
			public const int emoji_1f489 = 2130838025;
			
			// aapt resource value: 0x7f02020a
			public const int emoji_1f48a = 2130838026;
			
			// aapt resource value: 0x7f02020b
			public const int emoji_1f48b = 2130838027;
			
			// aapt resource value: 0x7f02020c
			public const int emoji_1f48c = 2130838028;
			
			// aapt resource value: 0x7f02020d
			public const int emoji_1f48d = 2130838029;
			
			// aapt resource value: 0x7f02020e
			public const int emoji_1f48e = 2130838030;
			
			// aapt resource value: 0x7f02020f
			public const int emoji_1f48f = 2130838031;
			
			// aapt resource value: 0x7f020210
			public const int emoji_1f490 = 2130838032;
			
			// aapt resource value: 0x7f020211
			public const int emoji_1f491 = 2130838033;
			
			// aapt resource value: 0x7f020212
			public const int emoji_1f492 = 2130838034;
			
			// aapt resource value: 0x7f020213
			public const int emoji_1f493 = 2130838035;
			
			// aapt resource value: 0x7f020214
			public const int emoji_1f494 = 2130838036;
			
			// aapt resource value: 0x7f020215
			public const int emoji_1f495 = 2130838037;
			
			// aapt resource value: 0x7f020216
			public const int emoji_1f496 = 2130838038;
			
			// aapt resource value: 0x7f020217
			public const int emoji_1f497 = 2130838039;
			
			// aapt resource value: 0x7f020218
			public const int emoji_1f498 = 2130838040;
			
			// aapt resource value: 0x7f020219
			public const int emoji_1f499 = 2130838041;
			
			// aapt resource value: 0x7f02021a
			public const int emoji_1f49a = 2130838042;
			
			// aapt resource value: 0x7f02021b
			public const int emoji_1f49b = 2130838043;
			
			// aapt resource value: 0x7f02021c
			public const int emoji_1f49c = 2130838044;
			
			// aapt resource value: 0x7f02021d
			public const int emoji_1f49d = 2130838045;
			
			// aapt resource value: 0x7f02021e
			public const int emoji_1f49e = 2130838046;
			
			// aapt resource value: 0x7f02021f
			public const int emoji_1f49f = 2130838047;
			
			// aapt resource value: 0x7f020220
			public const int emoji_1f4a0 = 2130838048;
			
			// aapt resource value: 0x7f020221
			public const int emoji_1f4a1 = 2130838049;
			
			// aapt resource value: 0x7f020222
			public const int emoji_1f4a2 = 2130838050;
			
			// aapt resource value: 0x7f020223
			public const int emoji_1f4a3 = 2130838051;
			
			// aapt resource value: 0x7f020224
			public const int emoji_1f4a4 = 2130838052;
			
			// aapt resource value: 0x7f020225
			public const int emoji_1f4a5 = 2130838053;
			
			// aapt resource value: 0x7f020226
			public const int emoji_1f4a6 = 2130838054;
			
			// aapt resource value: 0x7f020227
			public const int emoji_1f4a7 = 2130838055;
			
			// aapt resource value: 0x7f020228
			public const int emoji_1f4a8 = 2130838056;
			
			// aapt resource value: 0x7f020229
			public const int emoji_1f4a9 = 2130838057;
			
			// aapt resource value: 0x7f02022a
			public const int emoji_1f4aa = 2130838058;
			
			// aapt resource value: 0x7f02022b
			public const int emoji_1f4ab = 2130838059;
			
			// aapt resource value: 0x7f02022c
			public const int emoji_1f4ac = 2130838060;
			
			// aapt resource value: 0x7f02022d
			public const int emoji_1f4ad = 2130838061;
			
			// aapt resource value: 0x7f02022e
			public const int emoji_1f4ae = 2130838062;
			
			// aapt resource value: 0x7f02022f
			public const int emoji_1f4af = 2130838063;
			
			// aapt resource value: 0x7f020230
			public const int emoji_1f4b0 = 2130838064;
			
			// aapt resource value: 0x7f020231
			public const int emoji_1f4b1 = 2130838065;
			
			// aapt resource value: 0x7f020232
			public const int emoji_1f4b2 = 2130838066;
			
			// aapt resource value: 0x7f020233
			public const int emoji_1f4b3 = 2130838067;
			
			// aapt resource value: 0x7f020234
			public const int emoji_1f4b4 = 2130838068;
			
			// aapt resource value: 0x7f020235
			public const int emoji_1f4b5 = 2130838069;
			
			// aapt resource value: 0x7f020236
			public const int emoji_1f4b6 = 2130838070;
			
			// aapt resource value: 0x7f020237
			public const int emoji_1f4b7 = 2130838071;
			
			// aapt resource value: 0x7f020238
			public const int emoji_1f4b8 = 2130838072;
			
			// aapt resource value: 0x7f020239
			public const int emoji_1f4b9 = 2130838073;
			
			// aapt resource value: 0x7f02023a
			public const int emoji_1f4ba = 2130838074;
			
			// aapt resource value: 0x7f02023b
			public const int emoji_1f4bb = 2130838075;
			
			// aapt resource value: 0x7f02023c
			public const int emoji_1f4bc = 2130838076;
			
			// aapt resource value: 0x7f02023d
			public const int emoji_1f4bd = 2130838077;
			
			// aapt resource value: 0x7f02023e
			public const int emoji_1f4be = 2130838078;
			
			// aapt resource value: 0x7f02023f
			public const int emoji_1f4bf = 2130838079;
			
			// aapt resource value: 0x7f020240
			public const int emoji_1f4c0 = 2130838080;
			
			// aapt resource value: 0x7f020241
			public const int emoji_1f4c1 = 2130838081;
			
			// aapt resource value: 0x7f020242
			public const int emoji_1f4c2 = 2130838082;
			
			// aapt resource value: 0x7f020243
			public const int emoji_1f4c3 = 2130838083;
			
			// aapt resource value: 0x7f020244
			public const int emoji_1f4c4 = 2130838084;
			
			// aapt resource value: 0x7f020245
			public const int emoji_1f4c5 = 2130838085;
			
			// aapt resource value: 0x7f020246
			public const int emoji_1f4c6 = 2130838086;
			
			// aapt resource value: 0x7f020247
			public const int emoji_1f4c7 = 2130838087;
			
			// aapt resource value: 0x7f020248
			public const int emoji_1f4c8 = 2130838088;
			
			// aapt resource value: 0x7f020249
			public const int emoji_1f4c9 = 2130838089;
			
			// aapt resource value: 0x7f02024a
			public const int emoji_1f4ca = 2130838090;
			
			// aapt resource value: 0x7f02024b
			public const int emoji_1f4cb = 2130838091;
			
			// aapt resource value: 0x7f02024c
			public const int emoji_1f4cc = 2130838092;
			
			// aapt resource value: 0x7f02024d
			public const int emoji_1f4cd = 2130838093;
			
			// aapt resource value: 0x7f02024e
			public const int emoji_1f4ce = 2130838094;
			
			// aapt resource value: 0x7f02024f
			public const int emoji_1f4cf = 2130838095;
			
			// aapt resource value: 0x7f020250
			public const int emoji_1f4d0 = 2130838096;
			
			// aapt resource value: 0x7f020251
			public const int emoji_1f4d1 = 2130838097;
			
			// aapt resource value: 0x7f020252
			public const int emoji_1f4d2 = 2130838098;
			
			// aapt resource value: 0x7f020253
			public const int emoji_1f4d3 = 2130838099;
			
			// aapt resource value: 0x7f020254
			public const int emoji_1f4d4 = 2130838100;
			
			// aapt resource value: 0x7f020255
			public const int emoji_1f4d5 = 2130838101;
			
			// aapt resource value: 0x7f020256
			public const int emoji_1f4d6 = 2130838102;
			
			// aapt resource value: 0x7f020257
			public const int emoji_1f4d7 = 2130838103;
			
			// aapt resource value: 0x7f020258
			public const int emoji_1f4d8 = 2130838104;
			
			// aapt resource value: 0x7f020259
			public const int emoji_1f4d9 = 2130838105;
			
			// aapt resource value: 0x7f02025a
			public const int emoji_1f4da = 2130838106;
			
			// aapt resource value: 0x7f02025b
			public const int emoji_1f4db = 2130838107;
			
			// aapt resource value: 0x7f02025c
			public const int emoji_1f4dc = 2130838108;
			
			// aapt resource value: 0x7f02025d
			public const int emoji_1f4dd = 2130838109;
			
			// aapt resource value: 0x7f02025e
			public const int emoji_1f4de = 2130838110;
			
			// aapt resource value: 0x7f02025f
			public const int emoji_1f4df = 2130838111;
			
			// aapt resource value: 0x7f020260
			public const int emoji_1f4e0 = 2130838112;
			
			// aapt resource value: 0x7f020261
			public const int emoji_1f4e1 = 2130838113;
			
			// aapt resource value: 0x7f020262
			public const int emoji_1f4e2 = 2130838114;
			
			// aapt resource value: 0x7f020263
			public const int emoji_1f4e3 = 2130838115;
			
			// aapt resource value: 0x7f020264
			public const int emoji_1f4e4 = 2130838116;
			
			// aapt resource value: 0x7f020265
			public const int emoji_1f4e5 = 2130838117;
			
			// aapt resource value: 0x7f020266
			public const int emoji_1f4e6 = 2130838118;
			
			// aapt resource value: 0x7f020267
			public const int emoji_1f4e7 = 2130838119;
			
			// aapt resource value: 0x7f020268
			public const int emoji_1f4e8 = 2130838120;
			
			// aapt resource value: 0x7f020269
			public const int emoji_1f4e9 = 2130838121;
			
			// aapt resource value: 0x7f02026a
			public const int emoji_1f4ea = 2130838122;
			
			// aapt resource value: 0x7f02026b
			public const int emoji_1f4eb = 2130838123;
			
			// aapt resource value: 0x7f02026c
			public const int emoji_1f4ec = 2130838124;
			
			// aapt resource value: 0x7f02026d
			public const int emoji_1f4ed = 2130838125;
			
			// aapt resource value: 0x7f02026e
			public const int emoji_1f4ee = 2130838126;
			
			// aapt resource value: 0x7f02026f
			public const int emoji_1f4ef = 2130838127;
			
			// aapt resource value: 0x7f020270
			public const int emoji_1f4f0 = 2130838128;
			
			// aapt resource value: 0x7f020271
			public const int emoji_1f4f1 = 2130838129;
			
			// aapt resource value: 0x7f020272
			public const int emoji_1f4f2 = 2130838130;
			
			// aapt resource value: 0x7f020273
			public const int emoji_1f4f3 = 2130838131;
			
			// aapt resource value: 0x7f020274
			public const int emoji_1f4f4 = 2130838132;
			
			// aapt resource value: 0x7f020275
			public const int emoji_1f4f5 = 2130838133;
			
			// aapt resource value: 0x7f020276
			public const int emoji_1f4f6 = 2130838134;
			
			// aapt resource value: 0x7f020277
			public const int emoji_1f4f7 = 2130838135;
			
			// aapt resource value: 0x7f020278
			public const int emoji_1f4f9 = 2130838136;
			
			// aapt resource value: 0x7f020279
			public const int emoji_1f4fa = 2130838137;
			
			// aapt resource value: 0x7f02027a
			public const int emoji_1f4fb = 2130838138;
			
			// aapt resource value: 0x7f02027b
			public const int emoji_1f4fc = 2130838139;
			
			// aapt resource value: 0x7f02027c
			public const int emoji_1f500 = 2130838140;
			
			// aapt resource value: 0x7f02027d
			public const int emoji_1f501 = 2130838141;
			
			// aapt resource value: 0x7f02027e
			public const int emoji_1f502 = 2130838142;
			
			// aapt resource value: 0x7f02027f
			public const int emoji_1f503 = 2130838143;
			
			// aapt resource value: 0x7f020280
			public const int emoji_1f504 = 2130838144;
			
			// aapt resource value: 0x7f020281
			public const int emoji_1f505 = 2130838145;
			
			// aapt resource value: 0x7f020282
			public const int emoji_1f506 = 2130838146;
			
			// aapt resource value: 0x7f020283
			public const int emoji_1f507 = 2130838147;
			
			// aapt resource value: 0x7f020284
			public const int emoji_1f508 = 2130838148;
			
			// aapt resource value: 0x7f020285
			public const int emoji_1f509 = 2130838149;
			
			// aapt resource value: 0x7f020286
			public const int emoji_1f50a = 2130838150;
			
			// aapt resource value: 0x7f020287
			public const int emoji_1f50b = 2130838151;
			
			// aapt resource value: 0x7f020288
			public const int emoji_1f50c = 2130838152;
			
			// aapt resource value: 0x7f020289
			public const int emoji_1f50d = 2130838153;
			
			// aapt resource value: 0x7f02028a
			public const int emoji_1f50e = 2130838154;
			
			// aapt resource value: 0x7f02028b
			public const int emoji_1f50f = 2130838155;
			
			// aapt resource value: 0x7f02028c
			public const int emoji_1f510 = 2130838156;
			
			// aapt resource value: 0x7f02028d
			public const int emoji_1f511 = 2130838157;
			
			// aapt resource value: 0x7f02028e
			public const int emoji_1f512 = 2130838158;
			
			// aapt resource value: 0x7f02028f
			public const int emoji_1f513 = 2130838159;
			
			// aapt resource value: 0x7f020290
			public const int emoji_1f514 = 2130838160;
			
			// aapt resource value: 0x7f020291
			public const int emoji_1f515 = 2130838161;
			
			// aapt resource value: 0x7f020292
			public const int emoji_1f516 = 2130838162;
			
			// aapt resource value: 0x7f020293
			public const int emoji_1f517 = 2130838163;
			
			// aapt resource value: 0x7f020294
			public const int emoji_1f518 = 2130838164;
			
			// aapt resource value: 0x7f020295
			public const int emoji_1f519 = 2130838165;
			
			// aapt resource value: 0x7f020296
			public const int emoji_1f51a = 2130838166;
			
			// aapt resource value: 0x7f020297
			public const int emoji_1f51b = 2130838167;
			
			// aapt resource value: 0x7f020298
			public const int emoji_1f51c = 2130838168;
			
			// aapt resource value: 0x7f020299
			public const int emoji_1f51d = 2130838169;
			
			// aapt resource value: 0x7f02029a
			public const int emoji_1f51e = 2130838170;
			
			// aapt resource value: 0x7f02029b
			public const int emoji_1f51f = 2130838171;
			
			// aapt resource value: 0x7f02029c
			public const int emoji_1f520 = 2130838172;
			
			// aapt resource value: 0x7f02029d
			public const int emoji_1f521 = 2130838173;
			
			// aapt resource value: 0x7f02029e
			public const int emoji_1f522 = 2130838174;
			
			// aapt resource value: 0x7f02029f
			public const int emoji_1f523 = 2130838175;
			
			// aapt resource value: 0x7f0202a0
			public const int emoji_1f524 = 2130838176;
			
			// aapt resource value: 0x7f0202a1
			public const int emoji_1f525 = 2130838177;
			
			// aapt resource value: 0x7f0202a2
			public const int emoji_1f526 = 2130838178;
			
			// aapt resource value: 0x7f0202a3
			public const int emoji_1f527 = 2130838179;
			
			// aapt resource value: 0x7f0202a4
			public const int emoji_1f528 = 2130838180;
			
			// aapt resource value: 0x7f0202a5
			public const int emoji_1f529 = 2130838181;
			
			// aapt resource value: 0x7f0202a6
			public const int emoji_1f52a = 2130838182;
			
			// aapt resource value: 0x7f0202a7
			public const int emoji_1f52b = 2130838183;
			
			// aapt resource value: 0x7f0202a8
			public const int emoji_1f52c = 2130838184;
			
			// aapt resource value: 0x7f0202a9
			public const int emoji_1f52d = 2130838185;
			
			// aapt resource value: 0x7f0202aa
			public const int emoji_1f52e = 2130838186;
			
			// aapt resource value: 0x7f0202ab
			public const int emoji_1f52f = 2130838187;
			
			// aapt resource value: 0x7f0202ac
			public const int emoji_1f530 = 2130838188;
			
			// aapt resource value: 0x7f0202ad
			public const int emoji_1f531 = 2130838189;
			
			// aapt resource value: 0x7f0202ae
			public const int emoji_1f532 = 2130838190;
			
			// aapt resource value: 0x7f0202af
			public const int emoji_1f533 = 2130838191;
			
			// aapt resource value: 0x7f0202b0
			public const int emoji_1f534 = 2130838192;
			
			// aapt resource value: 0x7f0202b1
			public const int emoji_1f535 = 2130838193;
			
			// aapt resource value: 0x7f0202b2
			public const int emoji_1f536 = 2130838194;
			
			// aapt resource value: 0x7f0202b3
			public const int emoji_1f537 = 2130838195;
			
			// aapt resource value: 0x7f0202b4
			public const int emoji_1f538 = 2130838196;
			
			// aapt resource value: 0x7f0202b5
			public const int emoji_1f539 = 2130838197;
			
			// aapt resource value: 0x7f0202b6
			public const int emoji_1f53a = 2130838198;
			
			// aapt resource value: 0x7f0202b7
			public const int emoji_1f53b = 2130838199;
			
			// aapt resource value: 0x7f0202b8
			public const int emoji_1f53c = 2130838200;
			
			// aapt resource value: 0x7f0202b9
			public const int emoji_1f53d = 2130838201;
			
			// aapt resource value: 0x7f0202ba
			public const int emoji_1f550 = 2130838202;
			
			// aapt resource value: 0x7f0202bb
			public const int emoji_1f551 = 2130838203;
			
			// aapt resource value: 0x7f0202bc
			public const int emoji_1f552 = 2130838204;
			
			// aapt resource value: 0x7f0202bd
			public const int emoji_1f553 = 2130838205;
			
			// aapt resource value: 0x7f0202be
			public const int emoji_1f554 = 2130838206;
			
			// aapt resource value: 0x7f0202bf
			public const int emoji_1f555 = 2130838207;
			
			// aapt resource value: 0x7f0202c0
			public const int emoji_1f556 = 2130838208;
			
			// aapt resource value: 0x7f0202c1
			public const int emoji_1f557 = 2130838209;
			
			// aapt resource value: 0x7f0202c2
			public const int emoji_1f558 = 2130838210;
			
			// aapt resource value: 0x7f0202c3
			public const int emoji_1f559 = 2130838211;
			
			// aapt resource value: 0x7f0202c4
			public const int emoji_1f55a = 2130838212;
			
			// aapt resource value: 0x7f0202c5
			public const int emoji_1f55b = 2130838213;
			
			// aapt resource value: 0x7f0202c6
			public const int emoji_1f55c = 2130838214;
			
			// aapt resource value: 0x7f0202c7
			public const int emoji_1f55d = 2130838215;
			
			// aapt resource value: 0x7f0202c8
			public const int emoji_1f55e = 2130838216;
			
			// aapt resource value: 0x7f0202c9
			public const int emoji_1f55f = 2130838217;
			
			// aapt resource value: 0x7f0202ca
			public const int emoji_1f560 = 2130838218;
			
			// aapt resource value: 0x7f0202cb
			public const int emoji_1f561 = 2130838219;
			
			// aapt resource value: 0x7f0202cc
			public const int emoji_1f562 = 2130838220;
			
			// aapt resource value: 0x7f0202cd
			public const int emoji_1f563 = 2130838221;
			
			// aapt resource value: 0x7f0202ce
			public const int emoji_1f564 = 2130838222;
			
			// aapt resource value: 0x7f0202cf
			public const int emoji_1f565 = 2130838223;
			
			// aapt resource value: 0x7f0202d0
			public const int emoji_1f566 = 2130838224;
			
			// aapt resource value: 0x7f0202d1
			public const int emoji_1f567 = 2130838225;
			
			// aapt resource value: 0x7f0202d2
			public const int emoji_1f5fb = 2130838226;
			
			// aapt resource value: 0x7f0202d3
			public const int emoji_1f5fc = 2130838227;
			
			// aapt resource value: 0x7f0202d4
			public const int emoji_1f5fd = 2130838228;
			
			// aapt resource value: 0x7f0202d5
			public const int emoji_1f5fe = 2130838229;
			
			// aapt resource value: 0x7f0202d6
			public const int emoji_1f5ff = 2130838230;
			
			// aapt resource value: 0x7f0202d7
			public const int emoji_1f600 = 2130838231;
			
			// aapt resource value: 0x7f0202d8
			public const int emoji_1f601 = 2130838232;
			
			// aapt resource value: 0x7f0202d9
			public const int emoji_1f602 = 2130838233;
			
			// aapt resource value: 0x7f0202da
			public const int emoji_1f603 = 2130838234;
			
			// aapt resource value: 0x7f0202db
			public const int emoji_1f604 = 2130838235;
			
			// aapt resource value: 0x7f0202dc
			public const int emoji_1f605 = 2130838236;
			
			// aapt resource value: 0x7f0202dd
			public const int emoji_1f606 = 2130838237;
			
			// aapt resource value: 0x7f0202de
			public const int emoji_1f607 = 2130838238;
			
			// aapt resource value: 0x7f0202df
			public const int emoji_1f608 = 2130838239;
			
			// aapt resource value: 0x7f0202e0
			public const int emoji_1f609 = 2130838240;
			
			// aapt resource value: 0x7f0202e1
			public const int emoji_1f60a = 2130838241;
			
			// aapt resource value: 0x7f0202e2
			public const int emoji_1f60b = 2130838242;
			
			// aapt resource value: 0x7f0202e3
			public const int emoji_1f60c = 2130838243;
			
			// aapt resource value: 0x7f0202e4
			public const int emoji_1f60d = 2130838244;
			
			// aapt resource value: 0x7f0202e5
			public const int emoji_1f60e = 2130838245;
			
			// aapt resource value: 0x7f0202e6
			public const int emoji_1f60f = 2130838246;
			
			// aapt resource value: 0x7f0202e7
			public const int emoji_1f610 = 2130838247;
			
			// aapt resource value: 0x7f0202e8
			public const int emoji_1f611 = 2130838248;
			
			// aapt resource value: 0x7f0202e9
			public const int emoji_1f612 = 2130838249;
			
			// aapt resource value: 0x7f0202ea
			public const int emoji_1f613 = 2130838250;
			
			// aapt resource value: 0x7f0202eb
			public const int emoji_1f614 = 2130838251;
			
			// aapt resource value: 0x7f0202ec
			public const int emoji_1f615 = 2130838252;
			
			// aapt resource value: 0x7f0202ed
			public const int emoji_1f616 = 2130838253;
			
			// aapt resource value: 0x7f0202ee
			public const int emoji_1f617 = 2130838254;
			
			// aapt resource value: 0x7f0202ef
			public const int emoji_1f618 = 2130838255;
			
			// aapt resource value: 0x7f0202f0
			public const int emoji_1f619 = 2130838256;
			
			// aapt resource value: 0x7f0202f1
			public const int emoji_1f61a = 2130838257;
			
			// aapt resource value: 0x7f0202f2
			public const int emoji_1f61b = 2130838258;
			
			// aapt resource value: 0x7f0202f3
			public const int emoji_1f61c = 2130838259;
			
			// aapt resource value: 0x7f0202f4
			public const int emoji_1f61d = 2130838260;
			
			// aapt resource value: 0x7f0202f5
			public const int emoji_1f61e = 2130838261;
			
			// aapt resource value: 0x7f0202f6
			public const int emoji_1f61f = 2130838262;
			
			// aapt resource value: 0x7f0202f7
			public const int emoji_1f620 = 2130838263;
			
			// aapt resource value: 0x7f0202f8
			public const int emoji_1f621 = 2130838264;
			
			// aapt resource value: 0x7f0202f9
			public const int emoji_1f622 = 2130838265;
			
			// aapt resource value: 0x7f0202fa
			public const int emoji_1f623 = 2130838266;
			
			// aapt resource value: 0x7f0202fb
			public const int emoji_1f624 = 2130838267;
			
			// aapt resource value: 0x7f0202fc
			public const int emoji_1f625 = 2130838268;
			
			// aapt resource value: 0x7f0202fd
			public const int emoji_1f626 = 2130838269;
			
			// aapt resource value: 0x7f0202fe
			public const int emoji_1f627 = 2130838270;
			
			// aapt resource value: 0x7f0202ff
			public const int emoji_1f628 = 2130838271;
			
			// aapt resource value: 0x7f020300
			public const int emoji_1f629 = 2130838272;
			
			// aapt resource value: 0x7f020301
			public const int emoji_1f62a = 2130838273;
			
			// aapt resource value: 0x7f020302
			public const int emoji_1f62b = 2130838274;
			
			// aapt resource value: 0x7f020303
			public const int emoji_1f62c = 2130838275;
			
			// aapt resource value: 0x7f020304
			public const int emoji_1f62d = 2130838276;
			
			// aapt resource value: 0x7f020305
			public const int emoji_1f62e = 2130838277;
			
			// aapt resource value: 0x7f020306
			public const int emoji_1f62f = 2130838278;
			
			// aapt resource value: 0x7f020307
			public const int emoji_1f630 = 2130838279;
			
			// aapt resource value: 0x7f020308
			public const int emoji_1f631 = 2130838280;
			
			// aapt resource value: 0x7f020309
			public const int emoji_1f632 = 2130838281;
			
			// aapt resource value: 0x7f02030a
			public const int emoji_1f633 = 2130838282;
			
			// aapt resource value: 0x7f02030b
			public const int emoji_1f634 = 2130838283;
			
			// aapt resource value: 0x7f02030c
			public const int emoji_1f635 = 2130838284;
			
			// aapt resource value: 0x7f02030d
			public const int emoji_1f636 = 2130838285;
			
			// aapt resource value: 0x7f02030e
			public const int emoji_1f637 = 2130838286;
			
			// aapt resource value: 0x7f02030f
			public const int emoji_1f638 = 2130838287;
			
			// aapt resource value: 0x7f020310
			public const int emoji_1f639 = 2130838288;
			
			// aapt resource value: 0x7f020311
			public const int emoji_1f63a = 2130838289;
			
			// aapt resource value: 0x7f020312
			public const int emoji_1f63b = 2130838290;
			
			// aapt resource value: 0x7f020313
			public const int emoji_1f63c = 2130838291;
			
			// aapt resource value: 0x7f020314
			public const int emoji_1f63d = 2130838292;
			
			// aapt resource value: 0x7f020315
			public const int emoji_1f63e = 2130838293;
			
			// aapt resource value: 0x7f020316
			public const int emoji_1f63f = 2130838294;
			
			// aapt resource value: 0x7f020317
			public const int emoji_1f640 = 2130838295;
			
			// aapt resource value: 0x7f020318
			public const int emoji_1f645 = 2130838296;
			
			// aapt resource value: 0x7f020319
			public const int emoji_1f646 = 2130838297;
			
			// aapt resource value: 0x7f02031a
			public const int emoji_1f647 = 2130838298;
			
			// aapt resource value: 0x7f02031b
			public const int emoji_1f648 = 2130838299;
			
			// aapt resource value: 0x7f02031c
			public const int emoji_1f649 = 2130838300;
			
			// aapt resource value: 0x7f02031d
			public const int emoji_1f64a = 2130838301;
			
			// aapt resource value: 0x7f02031e
			public const int emoji_1f64b = 2130838302;
			
			// aapt resource value: 0x7f02031f
			public const int emoji_1f64c = 2130838303;
			
			// aapt resource value: 0x7f020320
			public const int emoji_1f64d = 2130838304;
			
			// aapt resource value: 0x7f020321
			public const int emoji_1f64e = 2130838305;
			
			// aapt resource value: 0x7f020322
			public const int emoji_1f64f = 2130838306;
			
			// aapt resource value: 0x7f020323
			public const int emoji_1f680 = 2130838307;
			
			// aapt resource value: 0x7f020324
			public const int emoji_1f681 = 2130838308;
			
			// aapt resource value: 0x7f020325
			public const int emoji_1f682 = 2130838309;
			
			// aapt resource value: 0x7f020326
			public const int emoji_1f683 = 2130838310;
			
			// aapt resource value: 0x7f020327
			public const int emoji_1f684 = 2130838311;
			
			// aapt resource value: 0x7f020328
			public const int emoji_1f685 = 2130838312;
			
			// aapt resource value: 0x7f020329
			public const int emoji_1f686 = 2130838313;
			
			// aapt resource value: 0x7f02032a
			public const int emoji_1f687 = 2130838314;
			
			// aapt resource value: 0x7f02032b
			public const int emoji_1f688 = 2130838315;
			
			// aapt resource value: 0x7f02032c
			public const int emoji_1f689 = 2130838316;
			
			// aapt resource value: 0x7f02032d
			public const int emoji_1f68a = 2130838317;
			
			// aapt resource value: 0x7f02032e
			public const int emoji_1f68b = 2130838318;
			
			// aapt resource value: 0x7f02032f
			public const int emoji_1f68c = 2130838319;
			
			// aapt resource value: 0x7f020330
			public const int emoji_1f68d = 2130838320;
			
			// aapt resource value: 0x7f020331
			public const int emoji_1f68e = 2130838321;
			
			// aapt resource value: 0x7f020332
			public const int emoji_1f68f = 2130838322;
			
			// aapt resource value: 0x7f020333
			public const int emoji_1f690 = 2130838323;
			
			// aapt resource value: 0x7f020334
			public const int emoji_1f691 = 2130838324;
			
			// aapt resource value: 0x7f020335
			public const int emoji_1f692 = 2130838325;
			
			// aapt resource value: 0x7f020336
			public const int emoji_1f693 = 2130838326;
			
			// aapt resource value: 0x7f020337
			public const int emoji_1f694 = 2130838327;
			
			// aapt resource value: 0x7f020338
			public const int emoji_1f695 = 2130838328;
			
			// aapt resource value: 0x7f020339
			public const int emoji_1f696 = 2130838329;
			
			// aapt resource value: 0x7f02033a
			public const int emoji_1f697 = 2130838330;
			
			// aapt resource value: 0x7f02033b
			public const int emoji_1f698 = 2130838331;
			
			// aapt resource value: 0x7f02033c
			public const int emoji_1f699 = 2130838332;
			
			// aapt resource value: 0x7f02033d
			public const int emoji_1f69a = 2130838333;
			
			// aapt resource value: 0x7f02033e
			public const int emoji_1f69b = 2130838334;
			
			// aapt resource value: 0x7f02033f
			public const int emoji_1f69c = 2130838335;
			
			// aapt resource value: 0x7f020340
			public const int emoji_1f69d = 2130838336;
			
			// aapt resource value: 0x7f020341
			public const int emoji_1f69e = 2130838337;
			
			// aapt resource value: 0x7f020342
			public const int emoji_1f69f = 2130838338;
			
			// aapt resource value: 0x7f020343
			public const int emoji_1f6a0 = 2130838339;
			
			// aapt resource value: 0x7f020344
			public const int emoji_1f6a1 = 2130838340;
			
			// aapt resource value: 0x7f020345
			public const int emoji_1f6a2 = 2130838341;
			
			// aapt resource value: 0x7f020346
			public const int emoji_1f6a3 = 2130838342;
			
			// aapt resource value: 0x7f020347
			public const int emoji_1f6a4 = 2130838343;
			
			// aapt resource value: 0x7f020348
			public const int emoji_1f6a5 = 2130838344;
			
			// aapt resource value: 0x7f020349
			public const int emoji_1f6a6 = 2130838345;
			
			// aapt resource value: 0x7f02034a
			public const int emoji_1f6a7 = 2130838346;
			
			// aapt resource value: 0x7f02034b
			public const int emoji_1f6a8 = 2130838347;
			
			// aapt resource value: 0x7f02034c
			public const int emoji_1f6a9 = 2130838348;
			
			// aapt resource value: 0x7f02034d
			public const int emoji_1f6aa = 2130838349;
			
			// aapt resource value: 0x7f02034e
			public const int emoji_1f6ab = 2130838350;
			
			// aapt resource value: 0x7f02034f
			public const int emoji_1f6ac = 2130838351;
			
			// aapt resource value: 0x7f020350
			public const int emoji_1f6ad = 2130838352;
			
			// aapt resource value: 0x7f020351
			public const int emoji_1f6ae = 2130838353;
			
			// aapt resource value: 0x7f020352
			public const int emoji_1f6af = 2130838354;
			
			// aapt resource value: 0x7f020353
			public const int emoji_1f6b0 = 2130838355;
			
			// aapt resource value: 0x7f020354
			public const int emoji_1f6b1 = 2130838356;
			
			// aapt resource value: 0x7f020355
			public const int emoji_1f6b2 = 2130838357;
			
			// aapt resource value: 0x7f020356
			public const int emoji_1f6b3 = 2130838358;
			
			// aapt resource value: 0x7f020357
			public const int emoji_1f6b4 = 2130838359;
			
			// aapt resource value: 0x7f020358
			public const int emoji_1f6b5 = 2130838360;
			
			// aapt resource value: 0x7f020359
			public const int emoji_1f6b6 = 2130838361;
			
			// aapt resource value: 0x7f02035a
			public const int emoji_1f6b7 = 2130838362;
			
			// aapt resource value: 0x7f02035b
			public const int emoji_1f6b8 = 2130838363;
			
			// aapt resource value: 0x7f02035c
			public const int emoji_1f6b9 = 2130838364;
			
			// aapt resource value: 0x7f02035d
			public const int emoji_1f6ba = 2130838365;
			
			// aapt resource value: 0x7f02035e
			public const int emoji_1f6bb = 2130838366;
			
			// aapt resource value: 0x7f02035f
			public const int emoji_1f6bc = 2130838367;
			
			// aapt resource value: 0x7f020360
			public const int emoji_1f6bd = 2130838368;
			
			// aapt resource value: 0x7f020361
			public const int emoji_1f6be = 2130838369;
			
			// aapt resource value: 0x7f020362
			public const int emoji_1f6bf = 2130838370;
			
			// aapt resource value: 0x7f020363
			public const int emoji_1f6c0 = 2130838371;
			
			// aapt resource value: 0x7f020364
			public const int emoji_1f6c1 = 2130838372;
			
			// aapt resource value: 0x7f020365
			public const int emoji_1f6c2 = 2130838373;
			
			// aapt resource value: 0x7f020366
			public const int emoji_1f6c3 = 2130838374;
			
			// aapt resource value: 0x7f020367
			public const int emoji_1f6c4 = 2130838375;
			
			// aapt resource value: 0x7f020368
			public const int emoji_1f6c5 = 2130838376;
			
			// aapt resource value: 0x7f020369
			public const int emoji_203c = 2130838377;
			
			// aapt resource value: 0x7f02036a
			public const int emoji_2049 = 2130838378;
			
			// aapt resource value: 0x7f02036b
			public const int emoji_2122 = 2130838379;
			
			// aapt resource value: 0x7f02036c
			public const int emoji_2139 = 2130838380;
			
			// aapt resource value: 0x7f02036d
			public const int emoji_2194 = 2130838381;
			
			// aapt resource value: 0x7f02036e
			public const int emoji_2195 = 2130838382;
			
			// aapt resource value: 0x7f02036f
			public const int emoji_2196 = 2130838383;
			
			// aapt resource value: 0x7f020370
			public const int emoji_2197 = 2130838384;
			
			// aapt resource value: 0x7f020371
			public const int emoji_2198 = 2130838385;
			
			// aapt resource value: 0x7f020372
			public const int emoji_2199 = 2130838386;
			
			// aapt resource value: 0x7f020373
			public const int emoji_21a9 = 2130838387;
			
			// aapt resource value: 0x7f020374
			public const int emoji_21aa = 2130838388;
			
			// aapt resource value: 0x7f020375
			public const int emoji_231a = 2130838389;
			
			// aapt resource value: 0x7f020376
			public const int emoji_231b = 2130838390;
			
			// aapt resource value: 0x7f020377
			public const int emoji_23e9 = 2130838391;
			
			// aapt resource value: 0x7f020378
			public const int emoji_23ea = 2130838392;
			
			// aapt resource value: 0x7f020379
			public const int emoji_23eb = 2130838393;
			
			// aapt resource value: 0x7f02037a
			public const int emoji_23ec = 2130838394;
			
			// aapt resource value: 0x7f02037b
			public const int emoji_23f0 = 2130838395;
			
			// aapt resource value: 0x7f02037c
			public const int emoji_23f3 = 2130838396;
			
			// aapt resource value: 0x7f02037d
			public const int emoji_24c2 = 2130838397;
			
			// aapt resource value: 0x7f02037e
			public const int emoji_25aa = 2130838398;
			
			// aapt resource value: 0x7f02037f
			public const int emoji_25ab = 2130838399;
			
			// aapt resource value: 0x7f020380
			public const int emoji_25b6 = 2130838400;
			
			// aapt resource value: 0x7f020381
			public const int emoji_25c0 = 2130838401;
			
			// aapt resource value: 0x7f020382
			public const int emoji_25fb = 2130838402;
			
			// aapt resource value: 0x7f020383
			public const int emoji_25fc = 2130838403;
			
			// aapt resource value: 0x7f020384
			public const int emoji_25fd = 2130838404;
			
			// aapt resource value: 0x7f020385
			public const int emoji_25fe = 2130838405;
			
			// aapt resource value: 0x7f020386
			public const int emoji_2600 = 2130838406;
			
			// aapt resource value: 0x7f020387
			public const int emoji_2601 = 2130838407;
			
			// aapt resource value: 0x7f020388
			public const int emoji_260e = 2130838408;
			
			// aapt resource value: 0x7f020389
			public const int emoji_2611 = 2130838409;
			
			// aapt resource value: 0x7f02038a
			public const int emoji_2614 = 2130838410;
			
			// aapt resource value: 0x7f02038b
			public const int emoji_2615 = 2130838411;
			
			// aapt resource value: 0x7f02038c
			public const int emoji_261d = 2130838412;
			
			// aapt resource value: 0x7f02038d
			public const int emoji_263a = 2130838413;
			
			// aapt resource value: 0x7f02038e
			public const int emoji_2648 = 2130838414;
			
			// aapt resource value: 0x7f02038f
			public const int emoji_2649 = 2130838415;
			
			// aapt resource value: 0x7f020390
			public const int emoji_264a = 2130838416;
			
			// aapt resource value: 0x7f020391
			public const int emoji_264b = 2130838417;
			
			// aapt resource value: 0x7f020392
			public const int emoji_264c = 2130838418;
			
			// aapt resource value: 0x7f020393
			public const int emoji_264d = 2130838419;
			
			// aapt resource value: 0x7f020394
			public const int emoji_264e = 2130838420;
			
			// aapt resource value: 0x7f020395
			public const int emoji_264f = 2130838421;
			
			// aapt resource value: 0x7f020396
			public const int emoji_2650 = 2130838422;
			
			// aapt resource value: 0x7f020397
			public const int emoji_2651 = 2130838423;
			
			// aapt resource value: 0x7f020398
			public const int emoji_2652 = 2130838424;
			
			// aapt resource value: 0x7f020399
			public const int emoji_2653 = 2130838425;
			
			// aapt resource value: 0x7f02039a
			public const int emoji_2660 = 2130838426;
			
			// aapt resource value: 0x7f02039b
			public const int emoji_2663 = 2130838427;
			
			// aapt resource value: 0x7f02039c
			public const int emoji_2665 = 2130838428;
			
			// aapt resource value: 0x7f02039d
			public const int emoji_2666 = 2130838429;
			
			// aapt resource value: 0x7f02039e
			public const int emoji_2668 = 2130838430;
			
			// aapt resource value: 0x7f02039f
			public const int emoji_267b = 2130838431;
			
			// aapt resource value: 0x7f0203a0
			public const int emoji_267f = 2130838432;
			
			// aapt resource value: 0x7f0203a1
			public const int emoji_2693 = 2130838433;
			
			// aapt resource value: 0x7f0203a2
			public const int emoji_26a0 = 2130838434;
			
			// aapt resource value: 0x7f0203a3
			public const int emoji_26a1 = 2130838435;
			
			// aapt resource value: 0x7f0203a4
			public const int emoji_26aa = 2130838436;
			
			// aapt resource value: 0x7f0203a5
			public const int emoji_26ab = 2130838437;
			
			// aapt resource value: 0x7f0203a6
			public const int emoji_26bd = 2130838438;
			
			// aapt resource value: 0x7f0203a7
			public const int emoji_26be = 2130838439;
			
			// aapt resource value: 0x7f0203a8
			public const int emoji_26c4 = 2130838440;
			
			// aapt resource value: 0x7f0203a9
			public const int emoji_26c5 = 2130838441;
			
			// aapt resource value: 0x7f0203aa
			public const int emoji_26ce = 2130838442;
			
			// aapt resource value: 0x7f0203ab
			public const int emoji_26d4 = 2130838443;
			
			// aapt resource value: 0x7f0203ac
			public const int emoji_26ea = 2130838444;
			
			// aapt resource value: 0x7f0203ad
			public const int emoji_26f2 = 2130838445;
			
			// aapt resource value: 0x7f0203ae
			public const int emoji_26f3 = 2130838446;
			
			// aapt resource value: 0x7f0203af
			public const int emoji_26f5 = 2130838447;
			
			// aapt resource value: 0x7f0203b0
			public const int emoji_26fa = 2130838448;
			
			// aapt resource value: 0x7f0203b1
			public const int emoji_26fd = 2130838449;
			
			// aapt resource value: 0x7f0203b2
			public const int emoji_2702 = 2130838450;
			
			// aapt resource value: 0x7f0203b3
			public const int emoji_2705 = 2130838451;
			
			// aapt resource value: 0x7f0203b4
			public const int emoji_2708 = 2130838452;
			
			// aapt resource value: 0x7f0203b5
			public const int emoji_2709 = 2130838453;
			
			// aapt resource value: 0x7f0203b6
			public const int emoji_270a = 2130838454;
			
			// aapt resource value: 0x7f0203b7
			public const int emoji_270b = 2130838455;
			
			// aapt resource value: 0x7f0203b8
			public const int emoji_270c = 2130838456;
			
			// aapt resource value: 0x7f0203b9
			public const int emoji_270f = 2130838457;
			
			// aapt resource value: 0x7f0203ba
			public const int emoji_2712 = 2130838458;
			
			// aapt resource value: 0x7f0203bb
			public const int emoji_2714 = 2130838459;
			
			// aapt resource value: 0x7f0203bc
			public const int emoji_2716 = 2130838460;
			
			// aapt resource value: 0x7f0203bd
			public const int emoji_2728 = 2130838461;
			
			// aapt resource value: 0x7f0203be
			public const int emoji_2733 = 2130838462;
			
			// aapt resource value: 0x7f0203bf
			public const int emoji_2734 = 2130838463;
			
			// aapt resource value: 0x7f0203c0
			public const int emoji_2744 = 2130838464;
			
			// aapt resource value: 0x7f0203c1
			public const int emoji_2747 = 2130838465;
			
			// aapt resource value: 0x7f0203c2
			public const int emoji_274c = 2130838466;
			
			// aapt resource value: 0x7f0203c3
			public const int emoji_274e = 2130838467;
			
			// aapt resource value: 0x7f0203c4
			public const int emoji_2753 = 2130838468;
			
			// aapt resource value: 0x7f0203c5
			public const int emoji_2754 = 2130838469;
			
			// aapt resource value: 0x7f0203c6
			public const int emoji_2755 = 2130838470;
			
			// aapt resource value: 0x7f0203c7
			public const int emoji_2757 = 2130838471;
			
			// aapt resource value: 0x7f0203c8
			public const int emoji_2764 = 2130838472;
			
			// aapt resource value: 0x7f0203c9
			public const int emoji_2795 = 2130838473;
			
			// aapt resource value: 0x7f0203ca
			public const int emoji_2796 = 2130838474;
			
			// aapt resource value: 0x7f0203cb
			public const int emoji_2797 = 2130838475;
			
			// aapt resource value: 0x7f0203cc
			public const int emoji_27a1 = 2130838476;
			
			// aapt resource value: 0x7f0203cd
			public const int emoji_27b0 = 2130838477;
			
			// aapt resource value: 0x7f0203ce
			public const int emoji_27bf = 2130838478;
			
			// aapt resource value: 0x7f0203cf
			public const int emoji_2934 = 2130838479;
			
			// aapt resource value: 0x7f0203d0
			public const int emoji_2935 = 2130838480;
			
			// aapt resource value: 0x7f0203d1
			public const int emoji_2b05 = 2130838481;
			
			// aapt resource value: 0x7f0203d2
			public const int emoji_2b06 = 2130838482;
			
			// aapt resource value: 0x7f0203d3
			public const int emoji_2b07 = 2130838483;
			
			// aapt resource value: 0x7f0203d4
			public const int emoji_2b1b = 2130838484;
			
			// aapt resource value: 0x7f0203d5
			public const int emoji_2b1c = 2130838485;
			
			// aapt resource value: 0x7f0203d6
			public const int emoji_2b50 = 2130838486;
			
			// aapt resource value: 0x7f0203d7
			public const int emoji_2b55 = 2130838487;
			
			// aapt resource value: 0x7f0203d8
			public const int emoji_3030 = 2130838488;
			
			// aapt resource value: 0x7f0203d9
			public const int emoji_303d = 2130838489;
			
			// aapt resource value: 0x7f0203da
			public const int emoji_3297 = 2130838490;
			
			// aapt resource value: 0x7f0203db
			public const int emoji_3299 = 2130838491;
			
			// aapt resource value: 0x7f0203dc
			public const int file_extension_3gp = 2130838492;
			
			// aapt resource value: 0x7f0203dd
			public const int file_extension_7z = 2130838493;
			
			// aapt resource value: 0x7f0203de
			public const int file_extension_ace = 2130838494;
			
			// aapt resource value: 0x7f0203df
			public const int file_extension_ai = 2130838495;
			
			// aapt resource value: 0x7f0203e0
			public const int file_extension_aif = 2130838496;
			
			// aapt resource value: 0x7f0203e1
			public const int file_extension_aiff = 2130838497;
			
			// aapt resource value: 0x7f0203e2
			public const int file_extension_amr = 2130838498;
			
			// aapt resource value: 0x7f0203e3
			public const int file_extension_asf = 2130838499;
			
			// aapt resource value: 0x7f0203e4
			public const int file_extension_asx = 2130838500;
			
			// aapt resource value: 0x7f0203e5
			public const int file_extension_bat = 2130838501;
			
			// aapt resource value: 0x7f0203e6
			public const int file_extension_bin = 2130838502;
			
			// aapt resource value: 0x7f0203e7
			public const int file_extension_bmp = 2130838503;
			
			// aapt resource value: 0x7f0203e8
			public const int file_extension_bup = 2130838504;
			
			// aapt resource value: 0x7f0203e9
			public const int file_extension_cab = 2130838505;
			
			// aapt resource value: 0x7f0203ea
			public const int file_extension_cbr = 2130838506;
			
			// aapt resource value: 0x7f0203eb
			public const int file_extension_cda = 2130838507;
			
			// aapt resource value: 0x7f0203ec
			public const int file_extension_cdl = 2130838508;
			
			// aapt resource value: 0x7f0203ed
			public const int file_extension_cdr = 2130838509;
			
			// aapt resource value: 0x7f0203ee
			public const int file_extension_chm = 2130838510;
			
			// aapt resource value: 0x7f0203ef
			public const int file_extension_dat = 2130838511;
			
			// aapt resource value: 0x7f0203f0
			public const int file_extension_divx = 2130838512;
			
			// aapt resource value: 0x7f0203f1
			public const int file_extension_dll = 2130838513;
			
			// aapt resource value: 0x7f0203f2
			public const int file_extension_dmg = 2130838514;
			
			// aapt resource value: 0x7f0203f3
			public const int file_extension_doc = 2130838515;
			
			// aapt resource value: 0x7f0203f4
			public const int file_extension_docx = 2130838516;
			
			// aapt resource value: 0x7f0203f5
			public const int file_extension_dss = 2130838517;
			
			// aapt resource value: 0x7f0203f6
			public const int file_extension_dvf = 2130838518;
			
			// aapt resource value: 0x7f0203f7
			public const int file_extension_dwg = 2130838519;
			
			// aapt resource value: 0x7f0203f8
			public const int file_extension_eml = 2130838520;
			
			// aapt resource value: 0x7f0203f9
			public const int file_extension_eps = 2130838521;
			
			// aapt resource value: 0x7f0203fa
			public const int file_extension_exe = 2130838522;
			
			// aapt resource value: 0x7f0203fb
			public const int file_extension_fla = 2130838523;
			
			// aapt resource value: 0x7f0203fc
			public const int file_extension_flv = 2130838524;
			
			// aapt resource value: 0x7f0203fd
			public const int file_extension_gif = 2130838525;
			
			// aapt resource value: 0x7f0203fe
			public const int file_extension_gz = 2130838526;
			
			// aapt resource value: 0x7f0203ff
			public const int file_extension_hqx = 2130838527;
			
			// aapt resource value: 0x7f020400
			public const int file_extension_htm = 2130838528;
			
			// aapt resource value: 0x7f020401
			public const int file_extension_html = 2130838529;
			
			// aapt resource value: 0x7f020402
			public const int file_extension_ifo = 2130838530;
			
			// aapt resource value: 0x7f020403
			public const int file_extension_indd = 2130838531;
			
			// aapt resource value: 0x7f020404
			public const int file_extension_iso = 2130838532;
			
			// aapt resource value: 0x7f020405
			public const int file_extension_jar = 2130838533;
			
			// aapt resource value: 0x7f020406
			public const int file_extension_jpeg = 2130838534;
			
			// aapt resource value: 0x7f020407
			public const int file_extension_jpg = 2130838535;
			
			// aapt resource value: 0x7f020408
			public const int file_extension_lnk = 2130838536;
			
			// aapt resource value: 0x7f020409
			public const int file_extension_log = 2130838537;
			
			// aapt resource value: 0x7f02040a
			public const int file_extension_m4a = 2130838538;
			
			// aapt resource value: 0x7f02040b
			public const int file_extension_m4b = 2130838539;
			
			// aapt resource value: 0x7f02040c
			public const int file_extension_m4p = 2130838540;
			
			// aapt resource value: 0x7f02040d
			public const int file_extension_m4v = 2130838541;
			
			// aapt resource value: 0x7f02040e
			public const int file_extension_mcd = 2130838542;
			
			// aapt resource value: 0x7f02040f
			public const int file_extension_mdb = 2130838543;
			
			// aapt resource value: 0x7f020410
			public const int file_extension_mid = 2130838544;
			
			// aapt resource value: 0x7f020411
			public const int file_extension_mov = 2130838545;
			
			// aapt resource value: 0x7f020412
			public const int file_extension_mp2 = 2130838546;
			
			// aapt resource value: 0x7f020413
			public const int file_extension_mp4 = 2130838547;
			
			// aapt resource value: 0x7f020414
			public const int file_extension_mpeg = 2130838548;
			
			// aapt resource value: 0x7f020415
			public const int file_extension_mpg = 2130838549;
			
			// aapt resource value: 0x7f020416
			public const int file_extension_msi = 2130838550;
			
			// aapt resource value: 0x7f020417
			public const int file_extension_mswmm = 2130838551;
			
			// aapt resource value: 0x7f020418
			public const int file_extension_ogg = 2130838552;
			
			// aapt resource value: 0x7f020419
			public const int file_extension_pdf = 2130838553;
			
			// aapt resource value: 0x7f02041a
			public const int file_extension_png = 2130838554;
			
			// aapt resource value: 0x7f02041b
			public const int file_extension_pps = 2130838555;
			
			// aapt resource value: 0x7f02041c
			public const int file_extension_ps = 2130838556;
			
			// aapt resource value: 0x7f02041d
			public const int file_extension_psd = 2130838557;
			
			// aapt resource value: 0x7f02041e
			public const int file_extension_pst = 2130838558;
			
			// aapt resource value: 0x7f02041f
			public const int file_extension_ptb = 2130838559;
			
			// aapt resource value: 0x7f020420
			public const int file_extension_pub = 2130838560;
			
			// aapt resource value: 0x7f020421
			public const int file_extension_qbb = 2130838561;
			
			// aapt resource value: 0x7f020422
			public const int file_extension_qbw = 2130838562;
			
			// aapt resource value: 0x7f020423
			public const int file_extension_qxd = 2130838563;
			
			// aapt resource value: 0x7f020424
			public const int file_extension_ram = 2130838564;
			
			// aapt resource value: 0x7f020425
			public const int file_extension_rar = 2130838565;
			
			// aapt resource value: 0x7f020426
			public const int file_extension_rm = 2130838566;
			
			// aapt resource value: 0x7f020427
			public const int file_extension_rmvb = 2130838567;
			
			// aapt resource value: 0x7f020428
			public const int file_extension_rtf = 2130838568;
			
			// aapt resource value: 0x7f020429
			public const int file_extension_sea = 2130838569;
			
			// aapt resource value: 0x7f02042a
			public const int file_extension_ses = 2130838570;
			
			// aapt resource value: 0x7f02042b
			public const int file_extension_sit = 2130838571;
			
			// aapt resource value: 0x7f02042c
			public const int file_extension_sitx = 2130838572;
			
			// aapt resource value: 0x7f02042d
			public const int file_extension_ss = 2130838573;
			
			// aapt resource value: 0x7f02042e
			public const int file_extension_swf = 2130838574;
			
			// aapt resource value: 0x7f02042f
			public const int file_extension_tgz = 2130838575;
			
			// aapt resource value: 0x7f020430
			public const int file_extension_thm = 2130838576;
			
			// aapt resource value: 0x7f020431
			public const int file_extension_tif = 2130838577;
			
			// aapt resource value: 0x7f020432
			public const int file_extension_tmp = 2130838578;
			
			// aapt resource value: 0x7f020433
			public const int file_extension_torrent = 2130838579;
			
			// aapt resource value: 0x7f020434
			public const int file_extension_ttf = 2130838580;
			
			// aapt resource value: 0x7f020435
			public const int file_extension_txt = 2130838581;
			
			// aapt resource value: 0x7f020436
			public const int file_extension_vcd = 2130838582;
			
			// aapt resource value: 0x7f020437
			public const int file_extension_vob = 2130838583;
			
			// aapt resource value: 0x7f020438
			public const int file_extension_wav = 2130838584;
			
			// aapt resource value: 0x7f020439
			public const int file_extension_wma = 2130838585;
			
			// aapt resource value: 0x7f02043a
			public const int file_extension_wmv = 2130838586;
			
			// aapt resource value: 0x7f02043b
			public const int file_extension_wps = 2130838587;
			
			// aapt resource value: 0x7f02043c
			public const int file_extension_xls = 2130838588;
			
			// aapt resource value: 0x7f02043d
			public const int file_extension_xpi = 2130838589;
			
			// aapt resource value: 0x7f02043e
			public const int file_extension_zip = 2130838590;
			
			// aapt resource value: 0x7f02043f
			public const int FormFieldCheckbox = 2130838591;
			
			// aapt resource value: 0x7f020440
			public const int FormFieldCheckbox_Checked = 2130838592;
			
			// aapt resource value: 0x7f020441
			public const int FormFieldCheckbox_UnChecked = 2130838593;
			
			// aapt resource value: 0x7f020442
			public const int formfieldradiobuttonstyle = 2130838594;
			
			// aapt resource value: 0x7f020443
			public const int formfieldtextboxcursorcolor = 2130838595;
			
			// aapt resource value: 0x7f020444
			public const int googleg_disabled_color_18 = 2130838596;
			
			// aapt resource value: 0x7f020445
			public const int googleg_standard_color_18 = 2130838597;
			
			// aapt resource value: 0x7f020446
			public const int green_cirlce = 2130838598;
			
			// aapt resource value: 0x7f020447
			public const int ic_account = 2130838599;
			
			// aapt resource value: 0x7f020448
			public const int ic_accounts = 2130838600;
			
			// aapt resource value: 0x7f020449
			public const int ic_action_attachment = 2130838601;
			
			// aapt resource value: 0x7f02044a
			public const int ic_action_paste = 2130838602;
			
			// aapt resource value: 0x7f02044b
			public const int ic_action_select_all = 2130838603;
			
			// aapt resource value: 0x7f02044c
			public const int ic_active_account = 2130838604;
			
			// aapt resource value: 0x7f02044d
			public const int ic_add_account = 2130838605;
			
			// aapt resource value: 0x7f02044e
			public const int ic_add_folder = 2130838606;
			
			// aapt resource value: 0x7f02044f
			public const int ic_add_note = 2130838607;
			
			// aapt resource value: 0x7f020450
			public const int ic_add_to_note = 2130838608;
			
			// aapt resource value: 0x7f020451
			public const int ic_app_logo = 2130838609;
			
			// aapt resource value: 0x7f020452
			public const int ic_attachment = 2130838610;
			
			// aapt resource value: 0x7f020453
			public const int ic_audio = 2130838611;
			
			// aapt resource value: 0x7f020454
			public const int ic_audiotrack_dark = 2130838612;
			
			// aapt resource value: 0x7f020455
			public const int ic_audiotrack_light = 2130838613;
			
			// aapt resource value: 0x7f020456
			public const int ic_backspace = 2130838614;
			
			// aapt resource value: 0x7f020457
			public const int ic_broadcast = 2130838615;
			
			// aapt resource value: 0x7f020458
			public const int ic_broadcast_conversation = 2130838616;
			
			// aapt resource value: 0x7f020459
			public const int ic_broadcast_files = 2130838617;
			
			// aapt resource value: 0x7f02045a
			public const int ic_call = 2130838618;
			
			// aapt resource value: 0x7f02045b
			public const int ic_callinfo = 2130838619;
			
			// aapt resource value: 0x7f02045c
			public const int ic_camera = 2130838620;
			
			// aapt resource value: 0x7f02045d
			public const int ic_camera_send = 2130838621;
			
			// aapt resource value: 0x7f02045e
			public const int ic_cameraflip = 2130838622;
			
			// aapt resource value: 0x7f02045f
			public const int ic_cancel = 2130838623;
			
			// aapt resource value: 0x7f020460
			public const int ic_capture = 2130838624;
			
			// aapt resource value: 0x7f020461
			public const int ic_chat = 2130838625;
			
			// aapt resource value: 0x7f020462
			public const int ic_chat_message = 2130838626;
			
			// aapt resource value: 0x7f020463
			public const int ic_cloud_download = 2130838627;
			
			// aapt resource value: 0x7f020464
			public const int ic_conference = 2130838628;
			
			// aapt resource value: 0x7f020465
			public const int ic_conference_call = 2130838629;
			
			// aapt resource value: 0x7f020466
			public const int ic_contact = 2130838630;
			
			// aapt resource value: 0x7f020467
			public const int ic_contact_share = 2130838631;
			
			// aapt resource value: 0x7f020468
			public const int ic_conversation_overlay = 2130838632;
			
			// aapt resource value: 0x7f020469
			public const int ic_dashboard_overlay = 2130838633;
			
			// aapt resource value: 0x7f02046a
			public const int ic_default_image = 2130838634;
			
			// aapt resource value: 0x7f02046b
			public const int ic_delete = 2130838635;
			
			// aapt resource value: 0x7f02046c
			public const int ic_dial = 2130838636;
			
			// aapt resource value: 0x7f02046d
			public const int ic_dialog_close_dark = 2130838637;
			
			// aapt resource value: 0x7f02046e
			public const int ic_dialog_close_light = 2130838638;
			
			// aapt resource value: 0x7f02046f
			public const int ic_doodle_msg = 2130838639;
			
			// aapt resource value: 0x7f020470
			public const int ic_edittext_bgd = 2130838640;
			
			// aapt resource value: 0x7f020471
			public const int ic_emoji_nature_light = 2130838641;
			
			// aapt resource value: 0x7f020472
			public const int ic_emoji_nature_light_activated = 2130838642;
			
			// aapt resource value: 0x7f020473
			public const int ic_emoji_nature_light_normal = 2130838643;
			
			// aapt resource value: 0x7f020474
			public const int ic_emoji_objects_light = 2130838644;
			
			// aapt resource value: 0x7f020475
			public const int ic_emoji_objects_light_activated = 2130838645;
			
			// aapt resource value: 0x7f020476
			public const int ic_emoji_objects_light_normal = 2130838646;
			
			// aapt resource value: 0x7f020477
			public const int ic_emoji_people_light = 2130838647;
			
			// aapt resource value: 0x7f020478
			public const int ic_emoji_people_light_activated = 2130838648;
			
			// aapt resource value: 0x7f020479
			public const int ic_emoji_people_light_normal = 2130838649;
			
			// aapt resource value: 0x7f02047a
			public const int ic_emoji_places_light = 2130838650;
			
			// aapt resource value: 0x7f02047b
			public const int ic_emoji_places_light_activated = 2130838651;
			
			// aapt resource value: 0x7f02047c
			public const int ic_emoji_places_light_normal = 2130838652;
			
			// aapt resource value: 0x7f02047d
			public const int ic_emoji_recent_light = 2130838653;
			
			// aapt resource value: 0x7f02047e
			public const int ic_emoji_recent_light_activated = 2130838654;
			
			// aapt resource value: 0x7f02047f
			public const int ic_emoji_recent_light_normal = 2130838655;
			
			// aapt resource value: 0x7f020480
			public const int ic_emoji_symbols_light = 2130838656;
			
			// aapt resource value: 0x7f020481
			public const int ic_emoji_symbols_light_activated = 2130838657;
			
			// aapt resource value: 0x7f020482
			public const int ic_emoji_symbols_light_normal = 2130838658;
			
			// aapt resource value: 0x7f020483
			public const int ic_en_backspace = 2130838659;
			
			// aapt resource value: 0x7f020484
			public const int ic_expired = 2130838660;
			
			// aapt resource value: 0x7f020485
			public const int ic_fab = 2130838661;
			
			// aapt resource value: 0x7f020486
			public const int ic_favorite = 2130838662;
			
			// aapt resource value: 0x7f020487
			public const int ic_favorite_selected = 2130838663;
			
			// aapt resource value: 0x7f020488
			public const int ic_file = 2130838664;
			
			// aapt resource value: 0x7f020489
			public const int ic_file_icon = 2130838665;
			
			// aapt resource value: 0x7f02048a
			public const int ic_file_lock = 2130838666;
			
			// aapt resource value: 0x7f02048b
			public const int ic_file_move = 2130838667;
			
			// aapt resource value: 0x7f02048c
			public const int ic_file_upload = 2130838668;
			
			// aapt resource value: 0x7f02048d
			public const int ic_fileimage = 2130838669;
			
			// aapt resource value: 0x7f02048e
			public const int ic_files = 2130838670;
			
			// aapt resource value: 0x7f02048f
			public const int ic_filetrack = 2130838671;
			
			// aapt resource value: 0x7f020490
			public const int ic_folder = 2130838672;
			
			// aapt resource value: 0x7f020491
			public const int ic_gallery = 2130838673;
			
			// aapt resource value: 0x7f020492
			public const int ic_gif = 2130838674;
			
			// aapt resource value: 0x7f020493
			public const int ic_group = 2130838675;
			
			// aapt resource value: 0x7f020494
			public const int ic_group_collapse_00 = 2130838676;
			
			// aapt resource value: 0x7f020495
			public const int ic_group_collapse_01 = 2130838677;
			
			// aapt resource value: 0x7f020496
			public const int ic_group_collapse_02 = 2130838678;
			
			// aapt resource value: 0x7f020497
			public const int ic_group_collapse_03 = 2130838679;
			
			// aapt resource value: 0x7f020498
			public const int ic_group_collapse_04 = 2130838680;
			
			// aapt resource value: 0x7f020499
			public const int ic_group_collapse_05 = 2130838681;
			
			// aapt resource value: 0x7f02049a
			public const int ic_group_collapse_06 = 2130838682;
			
			// aapt resource value: 0x7f02049b
			public const int ic_group_collapse_07 = 2130838683;
			
			// aapt resource value: 0x7f02049c
			public const int ic_group_collapse_08 = 2130838684;
			
			// aapt resource value: 0x7f02049d
			public const int ic_group_collapse_09 = 2130838685;
			
			// aapt resource value: 0x7f02049e
			public const int ic_group_collapse_10 = 2130838686;
			
			// aapt resource value: 0x7f02049f
			public const int ic_group_collapse_11 = 2130838687;
			
			// aapt resource value: 0x7f0204a0
			public const int ic_group_collapse_12 = 2130838688;
			
			// aapt resource value: 0x7f0204a1
			public const int ic_group_collapse_13 = 2130838689;
			
			// aapt resource value: 0x7f0204a2
			public const int ic_group_collapse_14 = 2130838690;
			
			// aapt resource value: 0x7f0204a3
			public const int ic_group_collapse_15 = 2130838691;
			
			// aapt resource value: 0x7f0204a4
			public const int ic_group_expand_00 = 2130838692;
			
			// aapt resource value: 0x7f0204a5
			public const int ic_group_expand_01 = 2130838693;
			
			// aapt resource value: 0x7f0204a6
			public const int ic_group_expand_02 = 2130838694;
			
			// aapt resource value: 0x7f0204a7
			public const int ic_group_expand_03 = 2130838695;
			
			// aapt resource value: 0x7f0204a8
			public const int ic_group_expand_04 = 2130838696;
			
			// aapt resource value: 0x7f0204a9
			public const int ic_group_expand_05 = 2130838697;
			
			// aapt resource value: 0x7f0204aa
			public const int ic_group_expand_06 = 2130838698;
			
			// aapt resource value: 0x7f0204ab
			public const int ic_group_expand_07 = 2130838699;
			
			// aapt resource value: 0x7f0204ac
			public const int ic_group_expand_08 = 2130838700;
			
			// aapt resource value: 0x7f0204ad
			public const int ic_group_expand_09 = 2130838701;
			
			// aapt resource value: 0x7f0204ae
			public const int ic_group_expand_10 = 2130838702;
			
			// aapt resource value: 0x7f0204af
			public const int ic_group_expand_11 = 2130838703;
			
			// aapt resource value: 0x7f0204b0
			public const int ic_group_expand_12 = 2130838704;
			
			// aapt resource value: 0x7f0204b1
			public const int ic_group_expand_13 = 2130838705;
			
			// aapt resource value: 0x7f0204b2
			public const int ic_group_expand_14 = 2130838706;
			
			// aapt resource value: 0x7f0204b3
			public const int ic_group_expand_15 = 2130838707;
			
			// aapt resource value: 0x7f0204b4
			public const int ic_headphone = 2130838708;
			
			// aapt resource value: 0x7f0204b5
			public const int ic_incoming = 2130838709;
			
			// aapt resource value: 0x7f0204b6
			public const int ic_launcher = 2130838710;
			
			// aapt resource value: 0x7f0204b7
			public const int ic_loc = 2130838711;
			
			// aapt resource value: 0x7f0204b8
			public const int ic_location = 2130838712;
			
			// aapt resource value: 0x7f0204b9
			public const int ic_lock = 2130838713;
			
			// aapt resource value: 0x7f0204ba
			public const int ic_media_pause_dark = 2130838714;
			
			// aapt resource value: 0x7f0204bb
			public const int ic_media_pause_light = 2130838715;
			
			// aapt resource value: 0x7f0204bc
			public const int ic_media_play_dark = 2130838716;
			
			// aapt resource value: 0x7f0204bd
			public const int ic_media_play_light = 2130838717;
			
			// aapt resource value: 0x7f0204be
			public const int ic_media_stop_dark = 2130838718;
			
			// aapt resource value: 0x7f0204bf
			public const int ic_media_stop_light = 2130838719;
			
			// aapt resource value: 0x7f0204c0
			public const int ic_menu_copy = 2130838720;
			
			// aapt resource value: 0x7f0204c1
			public const int ic_menu_info = 2130838721;
			
			// aapt resource value: 0x7f0204c2
			public const int ic_menu_send = 2130838722;
			
			// aapt resource value: 0x7f0204c3
			public const int ic_menu_tag = 2130838723;
			
			// aapt resource value: 0x7f0204c4
			public const int ic_menu_untag = 2130838724;
			
			// aapt resource value: 0x7f0204c5
			public const int ic_message = 2130838725;
			
			// aapt resource value: 0x7f0204c6
			public const int ic_message_selected = 2130838726;
			
			// aapt resource value: 0x7f0204c7
			public const int ic_mic = 2130838727;
			
			// aapt resource value: 0x7f0204c8
			public const int Ic_minus = 2130838728;
			
			// aapt resource value: 0x7f0204c9
			public const int ic_missedcall = 2130838729;
			
			// aapt resource value: 0x7f0204ca
			public const int ic_mr_button_connected_00_dark = 2130838730;
			
			// aapt resource value: 0x7f0204cb
			public const int ic_mr_button_connected_00_light = 2130838731;
			
			// aapt resource value: 0x7f0204cc
			public const int ic_mr_button_connected_01_dark = 2130838732;
			
			// aapt resource value: 0x7f0204cd
			public const int ic_mr_button_connected_01_light = 2130838733;
			
			// aapt resource value: 0x7f0204ce
			public const int ic_mr_button_connected_02_dark = 2130838734;
			
			// aapt resource value: 0x7f0204cf
			public const int ic_mr_button_connected_02_light = 2130838735;
			
			// aapt resource value: 0x7f0204d0
			public const int ic_mr_button_connected_03_dark = 2130838736;
			
			// aapt resource value: 0x7f0204d1
			public const int ic_mr_button_connected_03_light = 2130838737;
			
			// aapt resource value: 0x7f0204d2
			public const int ic_mr_button_connected_04_dark = 2130838738;
			
			// aapt resource value: 0x7f0204d3
			public const int ic_mr_button_connected_04_light = 2130838739;
			
			// aapt resource value: 0x7f0204d4
			public const int ic_mr_button_connected_05_dark = 2130838740;
			
			// aapt resource value: 0x7f0204d5
			public const int ic_mr_button_connected_05_light = 2130838741;
			
			// aapt resource value: 0x7f0204d6
			public const int ic_mr_button_connected_06_dark = 2130838742;
			
			// aapt resource value: 0x7f0204d7
			public const int ic_mr_button_connected_06_light = 2130838743;
			
			// aapt resource value: 0x7f0204d8
			public const int ic_mr_button_connected_07_dark = 2130838744;
			
			// aapt resource value: 0x7f0204d9
			public const int ic_mr_button_connected_07_light = 2130838745;
			
			// aapt resource value: 0x7f0204da
			public const int ic_mr_button_connected_08_dark = 2130838746;
			
			// aapt resource value: 0x7f0204db
			public const int ic_mr_button_connected_08_light = 2130838747;
			
			// aapt resource value: 0x7f0204dc
			public const int ic_mr_button_connected_09_dark = 2130838748;
			
			// aapt resource value: 0x7f0204dd
			public const int ic_mr_button_connected_09_light = 2130838749;
			
			// aapt resource value: 0x7f0204de
			public const int ic_mr_button_connected_10_dark = 2130838750;
			
			// aapt resource value: 0x7f0204df
			public const int ic_mr_button_connected_10_light = 2130838751;
			
			// aapt resource value: 0x7f0204e0
			public const int ic_mr_button_connected_11_dark = 2130838752;
			
			// aapt resource value: 0x7f0204e1
			public const int ic_mr_button_connected_11_light = 2130838753;
			
			// aapt resource value: 0x7f0204e2
			public const int ic_mr_button_connected_12_dark = 2130838754;
			
			// aapt resource value: 0x7f0204e3
			public const int ic_mr_button_connected_12_light = 2130838755;
			
			// aapt resource value: 0x7f0204e4
			public const int ic_mr_button_connected_13_dark = 2130838756;
			
			// aapt resource value: 0x7f0204e5
			public const int ic_mr_button_connected_13_light = 2130838757;
			
			// aapt resource value: 0x7f0204e6
			public const int ic_mr_button_connected_14_dark = 2130838758;
			
			// aapt resource value: 0x7f0204e7
			public const int ic_mr_button_connected_14_light = 2130838759;
			
			// aapt resource value: 0x7f0204e8
			public const int ic_mr_button_connected_15_dark = 2130838760;
			
			// aapt resource value: 0x7f0204e9
			public const int ic_mr_button_connected_15_light = 2130838761;
			
			// aapt resource value: 0x7f0204ea
			public const int ic_mr_button_connected_16_dark = 2130838762;
			
			// aapt resource value: 0x7f0204eb
			public const int ic_mr_button_connected_16_light = 2130838763;
			
			// aapt resource value: 0x7f0204ec
			public const int ic_mr_button_connected_17_dark = 2130838764;
			
			// aapt resource value: 0x7f0204ed
			public const int ic_mr_button_connected_17_light = 2130838765;
			
			// aapt resource value: 0x7f0204ee
			public const int ic_mr_button_connected_18_dark = 2130838766;
			
			// aapt resource value: 0x7f0204ef
			public const int ic_mr_button_connected_18_light = 2130838767;
			
			// aapt resource value: 0x7f0204f0
			public const int ic_mr_button_connected_19_dark = 2130838768;
			
			// aapt resource value: 0x7f0204f1
			public const int ic_mr_button_connected_19_light = 2130838769;
			
			// aapt resource value: 0x7f0204f2
			public const int ic_mr_button_connected_20_dark = 2130838770;
			
			// aapt resource value: 0x7f0204f3
			public const int ic_mr_button_connected_20_light = 2130838771;
			
			// aapt resource value: 0x7f0204f4
			public const int ic_mr_button_connected_21_dark = 2130838772;
			
			// aapt resource value: 0x7f0204f5
			public const int ic_mr_button_connected_21_light = 2130838773;
			
			// aapt resource value: 0x7f0204f6
			public const int ic_mr_button_connected_22_dark = 2130838774;
			
			// aapt resource value: 0x7f0204f7
			public const int ic_mr_button_connected_22_light = 2130838775;
			
			// aapt resource value: 0x7f0204f8
			public const int ic_mr_button_connected_23_dark = 2130838776;
			
			// aapt resource value: 0x7f0204f9
			public const int ic_mr_button_connected_23_light = 2130838777;
			
			// aapt resource value: 0x7f0204fa
			public const int ic_mr_button_connected_24_dark = 2130838778;
			
			// aapt resource value: 0x7f0204fb
			public const int ic_mr_button_connected_24_light = 2130838779;
			
			// aapt resource value: 0x7f0204fc
			public const int ic_mr_button_connected_25_dark = 2130838780;
			
			// aapt resource value: 0x7f0204fd
			public const int ic_mr_button_connected_25_light = 2130838781;
			
			// aapt resource value: 0x7f0204fe
			public const int ic_mr_button_connected_26_dark = 2130838782;
			
			// aapt resource value: 0x7f0204ff
			public const int ic_mr_button_connected_26_light = 2130838783;
			
			// aapt resource value: 0x7f020500
			public const int ic_mr_button_connected_27_dark = 2130838784;
			
			// aapt resource value: 0x7f020501
			public const int ic_mr_button_connected_27_light = 2130838785;
			
			// aapt resource value: 0x7f020502
			public const int ic_mr_button_connected_28_dark = 2130838786;
			
			// aapt resource value: 0x7f020503
			public const int ic_mr_button_connected_28_light = 2130838787;
			
			// aapt resource value: 0x7f020504
			public const int ic_mr_button_connected_29_dark = 2130838788;
			
			// aapt resource value: 0x7f020505
			public const int ic_mr_button_connected_29_light = 2130838789;
			
			// aapt resource value: 0x7f020506
			public const int ic_mr_button_connected_30_dark = 2130838790;
			
			// aapt resource value: 0x7f020507
			public const int ic_mr_button_connected_30_light = 2130838791;
			
			// aapt resource value: 0x7f020508
			public const int ic_mr_button_connecting_00_dark = 2130838792;
			
			// aapt resource value: 0x7f020509
			public const int ic_mr_button_connecting_00_light = 2130838793;
			
			// aapt resource value: 0x7f02050a
			public const int ic_mr_button_connecting_01_dark = 2130838794;
			
			// aapt resource value: 0x7f02050b
			public const int ic_mr_button_connecting_01_light = 2130838795;
			
			// aapt resource value: 0x7f02050c
			public const int ic_mr_button_connecting_02_dark = 2130838796;
			
			// aapt resource value: 0x7f02050d
			public const int ic_mr_button_connecting_02_light = 2130838797;
			
			// aapt resource value: 0x7f02050e
			public const int ic_mr_button_connecting_03_dark = 2130838798;
			
			// aapt resource value: 0x7f02050f
			public const int ic_mr_button_connecting_03_light = 2130838799;
			
			// aapt resource value: 0x7f020510
			public const int ic_mr_button_connecting_04_dark = 2130838800;
			
			// aapt resource value: 0x7f020511
			public const int ic_mr_button_connecting_04_light = 2130838801;
			
			// aapt resource value: 0x7f020512
			public const int ic_mr_button_connecting_05_dark = 2130838802;
			
			// aapt resource value: 0x7f020513
			public const int ic_mr_button_connecting_05_light = 2130838803;
			
			// aapt resource value: 0x7f020514
			public const int ic_mr_button_connecting_06_dark = 2130838804;
			
			// aapt resource value: 0x7f020515
			public const int ic_mr_button_connecting_06_light = 2130838805;
			
			// aapt resource value: 0x7f020516
			public const int ic_mr_button_connecting_07_dark = 2130838806;
			
			// aapt resource value: 0x7f020517
			public const int ic_mr_button_connecting_07_light = 2130838807;
			
			// aapt resource value: 0x7f020518
			public const int ic_mr_button_connecting_08_dark = 2130838808;
			
			// aapt resource value: 0x7f020519
			public const int ic_mr_button_connecting_08_light = 2130838809;
			
			// aapt resource value: 0x7f02051a
			public const int ic_mr_button_connecting_09_dark = 2130838810;
			
			// aapt resource value: 0x7f02051b
			public const int ic_mr_button_connecting_09_light = 2130838811;
			
			// aapt resource value: 0x7f02051c
			public const int ic_mr_button_connecting_10_dark = 2130838812;
			
			// aapt resource value: 0x7f02051d
			public const int ic_mr_button_connecting_10_light = 2130838813;
			
			// aapt resource value: 0x7f02051e
			public const int ic_mr_button_connecting_11_dark = 2130838814;
			
			// aapt resource value: 0x7f02051f
			public const int ic_mr_button_connecting_11_light = 2130838815;
			
			// aapt resource value: 0x7f020520
			public const int ic_mr_button_connecting_12_dark = 2130838816;
			
			// aapt resource value: 0x7f020521
			public const int ic_mr_button_connecting_12_light = 2130838817;
			
			// aapt resource value: 0x7f020522
			public const int ic_mr_button_connecting_13_dark = 2130838818;
			
			// aapt resource value: 0x7f020523
			public const int ic_mr_button_connecting_13_light = 2130838819;
			
			// aapt resource value: 0x7f020524
			public const int ic_mr_button_connecting_14_dark = 2130838820;
			
			// aapt resource value: 0x7f020525
			public const int ic_mr_button_connecting_14_light = 2130838821;
			
			// aapt resource value: 0x7f020526
			public const int ic_mr_button_connecting_15_dark = 2130838822;
			
			// aapt resource value: 0x7f020527
			public const int ic_mr_button_connecting_15_light = 2130838823;
			
			// aapt resource value: 0x7f020528
			public const int ic_mr_button_connecting_16_dark = 2130838824;
			
			// aapt resource value: 0x7f020529
			public const int ic_mr_button_connecting_16_light = 2130838825;
			
			// aapt resource value: 0x7f02052a
			public const int ic_mr_button_connecting_17_dark = 2130838826;
			
			// aapt resource value: 0x7f02052b
			public const int ic_mr_button_connecting_17_light = 2130838827;
			
			// aapt resource value: 0x7f02052c
			public const int ic_mr_button_connecting_18_dark = 2130838828;
			
			// aapt resource value: 0x7f02052d
			public const int ic_mr_button_connecting_18_light = 2130838829;
			
			// aapt resource value: 0x7f02052e
			public const int ic_mr_button_connecting_19_dark = 2130838830;
			
			// aapt resource value: 0x7f02052f
			public const int ic_mr_button_connecting_19_light = 2130838831;
			
			// aapt resource value: 0x7f020530
			public const int ic_mr_button_connecting_20_dark = 2130838832;
			
			// aapt resource value: 0x7f020531
			public const int ic_mr_button_connecting_20_light = 2130838833;
			
			// aapt resource value: 0x7f020532
			public const int ic_mr_button_connecting_21_dark = 2130838834;
			
			// aapt resource value: 0x7f020533
			public const int ic_mr_button_connecting_21_light = 2130838835;
			
			// aapt resource value: 0x7f020534
			public const int ic_mr_button_connecting_22_dark = 2130838836;
			
			// aapt resource value: 0x7f020535
			public const int ic_mr_button_connecting_22_light = 2130838837;
			
			// aapt resource value: 0x7f020536
			public const int ic_mr_button_connecting_23_dark = 2130838838;
			
			// aapt resource value: 0x7f020537
			public const int ic_mr_button_connecting_23_light = 2130838839;
			
			// aapt resource value: 0x7f020538
			public const int ic_mr_button_connecting_24_dark = 2130838840;
			
			// aapt resource value: 0x7f020539
			public const int ic_mr_button_connecting_24_light = 2130838841;
			
			// aapt resource value: 0x7f02053a
			public const int ic_mr_button_connecting_25_dark = 2130838842;
			
			// aapt resource value: 0x7f02053b
			public const int ic_mr_button_connecting_25_light = 2130838843;
			
			// aapt resource value: 0x7f02053c
			public const int ic_mr_button_connecting_26_dark = 2130838844;
			
			// aapt resource value: 0x7f02053d
			public const int ic_mr_button_connecting_26_light = 2130838845;
			
			// aapt resource value: 0x7f02053e
			public const int ic_mr_button_connecting_27_dark = 2130838846;
			
			// aapt resource value: 0x7f02053f
			public const int ic_mr_button_connecting_27_light = 2130838847;
			
			// aapt resource value: 0x7f020540
			public const int ic_mr_button_connecting_28_dark = 2130838848;
			
			// aapt resource value: 0x7f020541
			public const int ic_mr_button_connecting_28_light = 2130838849;
			
			// aapt resource value: 0x7f020542
			public const int ic_mr_button_connecting_29_dark = 2130838850;
			
			// aapt resource value: 0x7f020543
			public const int ic_mr_button_connecting_29_light = 2130838851;
			
			// aapt resource value: 0x7f020544
			public const int ic_mr_button_connecting_30_dark = 2130838852;
			
			// aapt resource value: 0x7f020545
			public const int ic_mr_button_connecting_30_light = 2130838853;
			
			// aapt resource value: 0x7f020546
			public const int ic_mr_button_disabled_dark = 2130838854;
			
			// aapt resource value: 0x7f020547
			public const int ic_mr_button_disabled_light = 2130838855;
			
			// aapt resource value: 0x7f020548
			public const int ic_mr_button_disconnected_dark = 2130838856;
			
			// aapt resource value: 0x7f020549
			public const int ic_mr_button_disconnected_light = 2130838857;
			
			// aapt resource value: 0x7f02054a
			public const int ic_mr_button_grey = 2130838858;
			
			// aapt resource value: 0x7f02054b
			public const int ic_msg_tag = 2130838859;
			
			// aapt resource value: 0x7f02054c
			public const int ic_msg_unsent = 2130838860;
			
			// aapt resource value: 0x7f02054d
			public const int ic_msg_video = 2130838861;
			
			// aapt resource value: 0x7f02054e
			public const int ic_navigation_arrow = 2130838862;
			
			// aapt resource value: 0x7f02054f
			public const int ic_new_broadcast = 2130838863;
			
			// aapt resource value: 0x7f020550
			public const int ic_new_call = 2130838864;
			
			// aapt resource value: 0x7f020551
			public const int ic_new_chat = 2130838865;
			
			// aapt resource value: 0x7f020552
			public const int ic_new_group = 2130838866;
			
			// aapt resource value: 0x7f020553
			public const int ic_newchat = 2130838867;
			
			// aapt resource value: 0x7f020554
			public const int ic_note = 2130838868;
			
			// aapt resource value: 0x7f020555
			public const int ic_notelock = 2130838869;
			
			// aapt resource value: 0x7f020556
			public const int ic_notif_missed_call = 2130838870;
			
			// aapt resource value: 0x7f020557
			public const int ic_outgoing = 2130838871;
			
			// aapt resource value: 0x7f020558
			public const int ic_pause_icon = 2130838872;
			
			// aapt resource value: 0x7f020559
			public const int ic_pic_camera = 2130838873;
			
			// aapt resource value: 0x7f02055a
			public const int ic_play = 2130838874;
			
			// aapt resource value: 0x7f02055b
			public const int ic_play_icon = 2130838875;
			
			// aapt resource value: 0x7f02055c
			public const int ic_plus = 2130838876;
			
			// aapt resource value: 0x7f02055d
			public const int ic_rec_pause = 2130838877;
			
			// aapt resource value: 0x7f02055e
			public const int ic_rec_send = 2130838878;
			
			// aapt resource value: 0x7f02055f
			public const int ic_rec_send_cancel = 2130838879;
			
			// aapt resource value: 0x7f020560
			public const int ic_recent_files = 2130838880;
			
			// aapt resource value: 0x7f020561
			public const int ic_record = 2130838881;
			
			// aapt resource value: 0x7f020562
			public const int ic_record_button = 2130838882;
			
			// aapt resource value: 0x7f020563
			public const int ic_recording = 2130838883;
			
			// aapt resource value: 0x7f020564
			public const int ic_retry = 2130838884;
			
			// aapt resource value: 0x7f020565
			public const int ic_rm_back = 2130838885;
			
			// aapt resource value: 0x7f020566
			public const int ic_rm_file = 2130838886;
			
			// aapt resource value: 0x7f020567
			public const int ic_rm_settings = 2130838887;
			
			// aapt resource value: 0x7f020568
			public const int ic_rm_share = 2130838888;
			
			// aapt resource value: 0x7f020569
			public const int ic_send = 2130838889;
			
			// aapt resource value: 0x7f02056a
			public const int ic_share = 2130838890;
			
			// aapt resource value: 0x7f02056b
			public const int ic_signinview_logo = 2130838891;
			
			// aapt resource value: 0x7f02056c
			public const int ic_smiley = 2130838892;
			
			// aapt resource value: 0x7f02056d
			public const int ic_unlock = 2130838893;
			
			// aapt resource value: 0x7f02056e
			public const int ic_upload = 2130838894;
			
			// aapt resource value: 0x7f02056f
			public const int ic_userpic = 2130838895;
			
			// aapt resource value: 0x7f020570
			public const int ic_vapor = 2130838896;
			
			// aapt resource value: 0x7f020571
			public const int ic_video = 2130838897;
			
			// aapt resource value: 0x7f020572
			public const int ic_video_play_64x64 = 2130838898;
			
			// aapt resource value: 0x7f020573
			public const int ic_video_thumbnail = 2130838899;
			
			// aapt resource value: 0x7f020574
			public const int ic_vol_type_speaker_dark = 2130838900;
			
			// aapt resource value: 0x7f020575
			public const int ic_vol_type_speaker_group_dark = 2130838901;
			
			// aapt resource value: 0x7f020576
			public const int ic_vol_type_speaker_group_light = 2130838902;
			
			// aapt resource value: 0x7f020577
			public const int ic_vol_type_speaker_light = 2130838903;
			
			// aapt resource value: 0x7f020578
			public const int ic_vol_type_tv_dark = 2130838904;
			
			// aapt resource value: 0x7f020579
			public const int ic_vol_type_tv_light = 2130838905;
			
			// aapt resource value: 0x7f02057a
			public const int ic_wallpaper = 2130838906;
			
			// aapt resource value: 0x7f02057b
			public const int incoming = 2130838907;
			
			// aapt resource value: 0x7f02057c
			public const int incoming_evaporate = 2130838908;
			
			// aapt resource value: 0x7f02057d
			public const int incoming_img = 2130838909;
			
			// aapt resource value: 0x7f02057e
			public const int inputlayout_togglecollapseicon = 2130838910;
			
			// aapt resource value: 0x7f02057f
			public const int inputlayout_togglevisibleicon = 2130838911;
			
			// aapt resource value: 0x7f020580
			public const int inserFromCamera = 2130838912;
			
			// aapt resource value: 0x7f020581
			public const int insertImages = 2130838913;
			
			// aapt resource value: 0x7f020582
			public const int iv_available = 2130838914;
			
			// aapt resource value: 0x7f020583
			public const int iv_busy = 2130838915;
			
			// aapt resource value: 0x7f020584
			public const int keyboard_background_holo = 2130838916;
			
			// aapt resource value: 0x7f020585
			public const int layout_corners = 2130838917;
			
			// aapt resource value: 0x7f020586
			public const int merge = 2130838918;
			
			// aapt resource value: 0x7f020587
			public const int merge_blue = 2130838919;
			
			// aapt resource value: 0x7f020588
			public const int message_image = 2130838920;
			
			// aapt resource value: 0x7f020589
			public const int mr_button_connected_dark = 2130838921;
			
			// aapt resource value: 0x7f02058a
			public const int mr_button_connected_light = 2130838922;
			
			// aapt resource value: 0x7f02058b
			public const int mr_button_connecting_dark = 2130838923;
			
			// aapt resource value: 0x7f02058c
			public const int mr_button_connecting_light = 2130838924;
			
			// aapt resource value: 0x7f02058d
			public const int mr_button_dark = 2130838925;
			
			// aapt resource value: 0x7f02058e
			public const int mr_button_light = 2130838926;
			
			// aapt resource value: 0x7f02058f
			public const int mr_dialog_close_dark = 2130838927;
			
			// aapt resource value: 0x7f020590
			public const int mr_dialog_close_light = 2130838928;
			
			// aapt resource value: 0x7f020591
			public const int mr_dialog_material_background_dark = 2130838929;
			
			// aapt resource value: 0x7f020592
			public const int mr_dialog_material_background_light = 2130838930;
			
			// aapt resource value: 0x7f020593
			public const int mr_group_collapse = 2130838931;
			
			// aapt resource value: 0x7f020594
			public const int mr_group_expand = 2130838932;
			
			// aapt resource value: 0x7f020595
			public const int mr_media_pause_dark = 2130838933;
			
			// aapt resource value: 0x7f020596
			public const int mr_media_pause_light = 2130838934;
			
			// aapt resource value: 0x7f020597
			public const int mr_media_play_dark = 2130838935;
			
			// aapt resource value: 0x7f020598
			public const int mr_media_play_light = 2130838936;
			
			// aapt resource value: 0x7f020599
			public const int mr_media_stop_dark = 2130838937;
			
			// aapt resource value: 0x7f02059a
			public const int mr_media_stop_light = 2130838938;
			
			// aapt resource value: 0x7f02059b
			public const int mr_vol_type_audiotrack_dark = 2130838939;
			
			// aapt resource value: 0x7f02059c
			public const int mr_vol_type_audiotrack_light = 2130838940;
			
			// aapt resource value: 0x7f02059d
			public const int msg_status_delivered = 2130838941;
			
			// aapt resource value: 0x7f02059e
			public const int msg_status_seen = 2130838942;
			
			// aapt resource value: 0x7f02059f
			public const int msg_status_sent = 2130838943;
			
			// aapt resource value: 0x7f0205a0
			public const int mute = 2130838944;
			
			// aapt resource value: 0x7f0205a1
			public const int mute_gray = 2130838945;
			
			// aapt resource value: 0x7f0205a2
			public const int navigation_empty_icon = 2130838946;
			
			// aapt resource value: 0x7f0205a3
			public const int noteslock = 2130838947;
			
			// aapt resource value: 0x7f0205a4
			public const int notification_action_background = 2130838948;
			
			// aapt resource value: 0x7f0205a5
			public const int notification_bg = 2130838949;
			
			// aapt resource value: 0x7f0205a6
			public const int notification_bg_low = 2130838950;
			
			// aapt resource value: 0x7f0205a7
			public const int notification_bg_low_normal = 2130838951;
			
			// aapt resource value: 0x7f0205a8
			public const int notification_bg_low_pressed = 2130838952;
			
			// aapt resource value: 0x7f0205a9
			public const int notification_bg_normal = 2130838953;
			
			// aapt resource value: 0x7f0205aa
			public const int notification_bg_normal_pressed = 2130838954;
			
			// aapt resource value: 0x7f0205ab
			public const int notification_chat = 2130838955;
			
			// aapt resource value: 0x7f0205ac
			public const int notification_icon_background = 2130838956;
			
			// aapt resource value: 0x7f0205f1
			public const int notification_template_icon_bg = 2130839025;
			
			// aapt resource value: 0x7f0205f2
			public const int notification_template_icon_low_bg = 2130839026;
			
			// aapt resource value: 0x7f0205ad
			public const int notification_tile_bg = 2130838957;
			
			// aapt resource value: 0x7f0205ae
			public const int notify_panel_notification_icon_bg = 2130838958;
			
			// aapt resource value: 0x7f0205af
			public const int opacityButton = 2130838959;
			
			// aapt resource value: 0x7f0205b0
			public const int orca_attach_camera_normal = 2130838960;
			
			// aapt resource value: 0x7f0205b1
			public const int orca_attach_camera_pressed = 2130838961;
			
			// aapt resource value: 0x7f0205b2
			public const int orca_attach_location_normal = 2130838962;
			
			// aapt resource value: 0x7f0205b3
			public const int orca_attach_location_pressed = 2130838963;
			
			// aapt resource value: 0x7f0205b4
			public const int orca_attach_photo_normal = 2130838964;
			
			// aapt resource value: 0x7f0205b5
			public const int orca_attach_photo_pressed = 2130838965;
			
			// aapt resource value: 0x7f0205b6
			public const int orca_attachments_arrow = 2130838966;
			
			// aapt resource value: 0x7f0205b7
			public const int orca_attachments_arrow_reversed = 2130838967;
			
			// aapt resource value: 0x7f0205b8
			public const int orca_composer_divider_horizontal = 2130838968;
			
			// aapt resource value: 0x7f0205b9
			public const int orca_composer_divider_vertical = 2130838969;
			
			// aapt resource value: 0x7f0205ba
			public const int orca_composer_popup_active_normal = 2130838970;
			
			// aapt resource value: 0x7f0205bb
			public const int orca_composer_popup_active_pressed = 2130838971;
			
			// aapt resource value: 0x7f0205bc
			public const int orca_composer_popup_normal = 2130838972;
			
			// aapt resource value: 0x7f0205bd
			public const int orca_composer_popup_pressed = 2130838973;
			
			// aapt resource value: 0x7f0205be
			public const int orca_composer_tab = 2130838974;
			
			// aapt resource value: 0x7f0205bf
			public const int orca_composer_tab_active = 2130838975;
			
			// aapt resource value: 0x7f0205c0
			public const int orca_composer_tab_dark = 2130838976;
			
			// aapt resource value: 0x7f0205c1
			public const int orca_composer_tab_pressed = 2130838977;
			
			// aapt resource value: 0x7f0205c2
			public const int orca_composer_top_divider = 2130838978;
			
			// aapt resource value: 0x7f0205c3
			public const int orca_emoji_backspace_back_normal = 2130838979;
			
			// aapt resource value: 0x7f0205c4
			public const int orca_emoji_backspace_front_normal = 2130838980;
			
			// aapt resource value: 0x7f0205c5
			public const int orca_emoji_backspace_front_pressed = 2130838981;
			
			// aapt resource value: 0x7f0205c6
			public const int orca_emoji_category_cars = 2130838982;
			
			// aapt resource value: 0x7f0205c7
			public const int orca_emoji_category_nature = 2130838983;
			
			// aapt resource value: 0x7f0205c8
			public const int orca_emoji_category_objects = 2130838984;
			
			// aapt resource value: 0x7f0205c9
			public const int orca_emoji_category_people = 2130838985;
			
			// aapt resource value: 0x7f0205ca
			public const int orca_emoji_category_punctuation = 2130838986;
			
			// aapt resource value: 0x7f0205cb
			public const int orca_emoji_more_back_normal = 2130838987;
			
			// aapt resource value: 0x7f0205cc
			public const int orca_emoji_more_front_normal = 2130838988;
			
			// aapt resource value: 0x7f0205cd
			public const int orca_emoji_more_front_pressed = 2130838989;
			
			// aapt resource value: 0x7f0205ce
			public const int outgoing = 2130838990;
			
			// aapt resource value: 0x7f0205cf
			public const int outgoing_evaporate = 2130838991;
			
			// aapt resource value: 0x7f0205d0
			public const int outgoing_img = 2130838992;
			
			// aapt resource value: 0x7f0205d1
			public const int ovalbtn = 2130838993;
			
			// aapt resource value: 0x7f0205d2
			public const int Overlay = 2130838994;
			
			// aapt resource value: 0x7f0205d3
			public const int PageDown = 2130838995;
			
			// aapt resource value: 0x7f0205d4
			public const int PageUp = 2130838996;
			
			// aapt resource value: 0x7f0205d5
			public const int Rect = 2130838997;
			
			// aapt resource value: 0x7f0205d6
			public const int Rectanglehigh = 2130838998;
			
			// aapt resource value: 0x7f0205d7
			public const int rectangleouter = 2130838999;
			
			// aapt resource value: 0x7f0205d8
			public const int red_circle = 2130839000;
			
			// aapt resource value: 0x7f0205d9
			public const int reply = 2130839001;
			
			// aapt resource value: 0x7f0205da
			public const int reply_bubble = 2130839002;
			
			// aapt resource value: 0x7f0205db
			public const int Screenshot = 2130839003;
			
			// aapt resource value: 0x7f0205dc
			public const int search = 2130839004;
			
			// aapt resource value: 0x7f0205dd
			public const int searchEntryBg = 2130839005;
			
			// aapt resource value: 0x7f0205de
			public const int settings_layoutshape = 2130839006;
			
			// aapt resource value: 0x7f0205df
			public const int SignaturepadRoundedCorners = 2130839007;
			
			// aapt resource value: 0x7f0205e0
			public const int speaker = 2130839008;
			
			// aapt resource value: 0x7f0205e1
			public const int speaker_gray = 2130839009;
			
			// aapt resource value: 0x7f0205e2
			public const int splash = 2130839010;
			
			// aapt resource value: 0x7f0205e3
			public const int swap = 2130839011;
			
			// aapt resource value: 0x7f0205e4
			public const int swap_blue = 2130839012;
			
			// aapt resource value: 0x7f0205e5
			public const int sym_keyboard_delete_holo_dark = 2130839013;
			
			// aapt resource value: 0x7f0205e6
			public const int tb_add_call = 2130839014;
			
			// aapt resource value: 0x7f0205e7
			public const int tb_merge = 2130839015;
			
			// aapt resource value: 0x7f0205e8
			public const int tb_mute = 2130839016;
			
			// aapt resource value: 0x7f0205e9
			public const int tb_speaker = 2130839017;
			
			// aapt resource value: 0x7f0205ea
			public const int tb_swap_call = 2130839018;
			
			// aapt resource value: 0x7f0205eb
			public const int textview_selector = 2130839019;
			
			// aapt resource value: 0x7f0205ec
			public const int thicknessouter = 2130839020;
			
			// aapt resource value: 0x7f0205ed
			public const int tooltip_frame_dark = 2130839021;
			
			// aapt resource value: 0x7f0205ee
			public const int tooltip_frame_light = 2130839022;
			
			// aapt resource value: 0x7f0205ef
			public const int video_call = 2130839023;
			
			// aapt resource value: 0x7f0205f0
			public const int videoplay_icon = 2130839024;
		}
	}
}
#pragma warning restore 1591
