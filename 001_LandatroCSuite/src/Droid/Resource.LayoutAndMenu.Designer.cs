#pragma warning disable 1591

namespace Landatro.CSuite.Droid {
	
	
	public partial class Resource {
		
		public partial class Id {
			
			static Id() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Integer {
			
			public const int abc_config_activityDefaultDur = 2131427332;
			
			public const int abc_config_activityShortDur = 2131427333;
			
			public const int app_bar_elevation_anim_duration = 2131427337;
			
			public const int bottom_sheet_slide_duration = 2131427338;
			
			public const int cancel_button_image_alpha = 2131427334;
			
			public const int config_tooltipAnimTime = 2131427335;
			
			public const int design_snackbar_text_max_lines = 2131427336;
			
			public const int google_play_services_version = 2131427328;
			
			public const int hide_password_duration = 2131427339;
			
			public const int mr_controller_volume_group_list_animation_duration_ms = 2131427329;
			
			public const int mr_controller_volume_group_list_fade_in_duration_ms = 2131427330;
			
			public const int mr_controller_volume_group_list_fade_out_duration_ms = 2131427331;
			
			public const int show_password_duration = 2131427340;
			
			public const int status_bar_notification_info_maxnum = 2131427341;
			
			static Integer() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public class Interpolator {
			
			public const int mr_fast_out_slow_in = 2131165184;
			
			public const int mr_linear_out_slow_in = 2131165185;
			
			static Interpolator() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Interpolator() {
			}
		}
		
		public partial class Layout {
			
			public const int abc_action_bar_title_item = 2130968576;
			
			public const int abc_action_bar_up_container = 2130968577;
			
			public const int abc_action_menu_item_layout = 2130968578;
			
			public const int abc_action_menu_layout = 2130968579;
			
			public const int abc_action_mode_bar = 2130968580;
			
			public const int abc_action_mode_close_item_material = 2130968581;
			
			public const int abc_activity_chooser_view = 2130968582;
			
			public const int abc_activity_chooser_view_list_item = 2130968583;
			
			public const int abc_alert_dialog_button_bar_material = 2130968584;
			
			public const int abc_alert_dialog_material = 2130968585;
			
			public const int abc_alert_dialog_title_material = 2130968586;
			
			public const int abc_dialog_title_material = 2130968587;
			
			public const int abc_expanded_menu_layout = 2130968588;
			
			public const int abc_list_menu_item_checkbox = 2130968589;
			
			public const int abc_list_menu_item_icon = 2130968590;
			
			public const int abc_list_menu_item_layout = 2130968591;
			
			public const int abc_list_menu_item_radio = 2130968592;
			
			public const int abc_popup_menu_header_item_layout = 2130968593;
			
			public const int abc_popup_menu_item_layout = 2130968594;
			
			public const int abc_screen_content_include = 2130968595;
			
			public const int abc_screen_simple = 2130968596;
			
			public const int abc_screen_simple_overlay_action_mode = 2130968597;
			
			public const int abc_screen_toolbar = 2130968598;
			
			public const int abc_search_dropdown_item_icons_2line = 2130968599;
			
			public const int abc_search_view = 2130968600;
			
			public const int abc_select_dialog_material = 2130968601;
			
			public const int account_selection_popup = 2130968602;
			
			public const int activity_add_participants_view = 2130968603;
			
			public const int activity_broadcastview = 2130968604;
			
			public const int activity_call_info_view = 2130968605;
			
			public const int activity_cam_view = 2130968606;
			
			public const int activity_change_password_view = 2130968607;
			
			public const int activity_contact_info_view = 2130968608;
			
			public const int activity_conversation_view = 2130968609;
			
			public const int activity_dashboard_view = 2130968610;
			
			public const int activity_data_server_selection_view = 2130968611;
			
			public const int activity_devices_info_view = 2130968612;
			
			public const int activity_file_send_confirmation = 2130968613;
			
			public const int activity_file_track_view = 2130968614;
			
			public const int activity_files_full_view_pager = 2130968615;
			
			public const int activity_forgotpassword_webview = 2130968616;
			
			public const int activity_friends_view = 2130968617;
			
			public const int activity_group_info_view = 2130968618;
			
			public const int activity_group_message_status_view = 2130968619;
			
			public const int activity_image_crop_view = 2130968620;
			
			public const int activity_license_expired = 2130968621;
			
			public const int activity_license_validate_view = 2130968622;
			
			public const int activity_location_view = 2130968623;
			
			public const int activity_new_note_view = 2130968624;
			
			public const int activity_passcode_view = 2130968625;
			
			public const int activity_pdf_viewer_view = 2130968626;
			
			public const int activity_profile_full_view = 2130968627;
			
			public const int activity_security_privacy_view = 2130968628;
			
			public const int activity_setpasscode_view = 2130968629;
			
			public const int activity_settings_view = 2130968630;
			
			public const int activity_share_contacts_view = 2130968631;
			
			public const int activity_share_generation_view = 2130968632;
			
			public const int activity_shred_mode_view = 2130968633;
			
			public const int activity_signature_pad_view = 2130968634;
			
			public const int activity_take_photo_view = 2130968635;
			
			public const int activity_take_signature_view = 2130968636;
			
			public const int activity_user_status = 2130968637;
			
			public const int activity_validatepin_view = 2130968638;
			
			public const int activity_welcome = 2130968639;
			
			public const int add_participant_custom_actionbar = 2130968640;
			
			public const int addparticipant_custom_actionbar = 2130968641;
			
			public const int alertdialog_custom_view = 2130968642;
			
			public const int annotationlayout = 2130968643;
			
			public const int bookmarkListRow = 2130968644;
			
			public const int bookmarkToolbar = 2130968645;
			
			public const int bottomhomelayout = 2130968646;
			
			public const int call_info_row = 2130968647;
			
			public const int call_rating_popup = 2130968648;
			
			public const int CallInProgress_view = 2130968649;
			
			public const int colorpickerlayout = 2130968650;
			
			public const int colorwidthselectorlayout = 2130968651;
			
			public const int contacts_custom_actionbar = 2130968652;
			
			public const int contacts_list_row = 2130968653;
			
			public const int conversation_custom_actionbar = 2130968654;
			
			public const int custom_add_info_dialog_view = 2130968655;
			
			public const int dashboard_custom_toolbar = 2130968656;
			
			public const int date_header_layout = 2130968657;
			
			public const int design_bottom_navigation_item = 2130968658;
			
			public const int design_bottom_sheet_dialog = 2130968659;
			
			public const int design_layout_snackbar = 2130968660;
			
			public const int design_layout_snackbar_include = 2130968661;
			
			public const int design_layout_tab_icon = 2130968662;
			
			public const int design_layout_tab_text = 2130968663;
			
			public const int design_menu_item_action_area = 2130968664;
			
			public const int design_navigation_item = 2130968665;
			
			public const int design_navigation_item_header = 2130968666;
			
			public const int design_navigation_item_separator = 2130968667;
			
			public const int design_navigation_item_subheader = 2130968668;
			
			public const int design_navigation_menu = 2130968669;
			
			public const int design_navigation_menu_item = 2130968670;
			
			public const int design_text_input_password_icon = 2130968671;
			
			public const int device_info_list_row = 2130968672;
			
			public const int devices_list_row = 2130968673;
			
			public const int dialling_view = 2130968674;
			
			public const int dialogListViewRow = 2130968675;
			
			public const int editannotationlayout = 2130968676;
			
			public const int emojicon_grid = 2130968677;
			
			public const int emojicon_item = 2130968678;
			
			public const int emojicons = 2130968679;
			
			public const int file_track_row = 2130968680;
			
			public const int files_chat_list_row = 2130968681;
			
			public const int files_enbox_list_row = 2130968682;
			
			public const int files_full_view = 2130968683;
			
			public const int formfieldButtonLayout = 2130968684;
			
			public const int fragment_create_account_view = 2130968685;
			
			public const int fragment_email_view = 2130968686;
			
			public const int fragment_files_list_view = 2130968687;
			
			public const int fragment_friend = 2130968688;
			
			public const int fragment_notes_view = 2130968689;
			
			public const int fragment_recents = 2130968690;
			
			public const int fragment_reset_password_view = 2130968691;
			
			public const int fragment_sign_in_view = 2130968692;
			
			public const int fragment_sms_otp_validation = 2130968693;
			
			public const int fragment_team_selection_view = 2130968694;
			
			public const int fragment_welcome_view = 2130968695;
			
			public const int group_message_status_row = 2130968696;
			
			public const int Incoming_view = 2130968697;
			
			public const int item_conversation_msg_audio_incoming = 2130968698;
			
			public const int item_conversation_msg_audio_outgoing = 2130968699;
			
			public const int item_conversation_msg_event = 2130968700;
			
			public const int item_conversation_msg_file_incoming = 2130968701;
			
			public const int item_conversation_msg_file_outgoing = 2130968702;
			
			public const int item_conversation_msg_image_incoming = 2130968703;
			
			public const int item_conversation_msg_image_outgoing = 2130968704;
			
			public const int item_conversation_msg_incoming = 2130968705;
			
			public const int item_conversation_msg_location_incoming = 2130968706;
			
			public const int item_conversation_msg_location_outgoing = 2130968707;
			
			public const int item_conversation_msg_outgoing = 2130968708;
			
			public const int item_conversation_msg_unsupported = 2130968709;
			
			public const int item_conversation_msg_video_incoming = 2130968710;
			
			public const int item_conversation_msg_video_outgoing = 2130968711;
			
			public const int listViewRow = 2130968712;
			
			public const int location_address_view = 2130968713;
			
			public const int moreoptionslayout = 2130968714;
			
			public const int mr_chooser_dialog = 2130968715;
			
			public const int mr_chooser_list_item = 2130968716;
			
			public const int mr_controller_material_dialog_b = 2130968717;
			
			public const int mr_controller_volume_item = 2130968718;
			
			public const int mr_playback_control = 2130968719;
			
			public const int mr_volume_control = 2130968720;
			
			public const int notes_list_row = 2130968721;
			
			public const int notification_action = 2130968722;
			
			public const int notification_action_tombstone = 2130968723;
			
			public const int notification_media_action = 2130968724;
			
			public const int notification_media_cancel_action = 2130968725;
			
			public const int notification_template_big_media = 2130968726;
			
			public const int notification_template_big_media_custom = 2130968727;
			
			public const int notification_template_big_media_narrow = 2130968728;
			
			public const int notification_template_big_media_narrow_custom = 2130968729;
			
			public const int notification_template_custom_big = 2130968730;
			
			public const int notification_template_icon_group = 2130968731;
			
			public const int notification_template_lines_media = 2130968732;
			
			public const int notification_template_media = 2130968733;
			
			public const int notification_template_media_custom = 2130968734;
			
			public const int notification_template_part_chronometer = 2130968735;
			
			public const int notification_template_part_time = 2130968736;
			
			public const int opacitylayout = 2130968737;
			
			public const int OverlayView = 2130968738;
			
			public const int radialmenu_item_view = 2130968739;
			
			public const int recents_list_row = 2130968740;
			
			public const int registration_custom_toolbar = 2130968741;
			
			public const int reply_message_view = 2130968742;
			
			public const int reply_send_msg_view = 2130968743;
			
			public const int searchtoolbar = 2130968744;
			
			public const int select_dialog_item_material = 2130968745;
			
			public const int select_dialog_multichoice_material = 2130968746;
			
			public const int select_dialog_singlechoice_material = 2130968747;
			
			public const int shapeannotationlayout = 2130968748;
			
			public const int share_contact_list_row = 2130968749;
			
			public const int shredding_msg_progress_view = 2130968750;
			
			public const int signaturepadlayout = 2130968751;
			
			public const int spinner_item_view = 2130968752;
			
			public const int support_simple_spinner_dropdown_item = 2130968753;
			
			public const int textmarkuplayout = 2130968754;
			
			public const int thicklines = 2130968755;
			
			public const int toolbar = 2130968756;
			
			public const int tooltip = 2130968757;
			
			public const int toptoolbar = 2130968758;
			
			public const int undoredosave = 2130968759;
			
			public const int user_status_list_row = 2130968760;
			
			static Layout() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public partial class Menu {
			
			public const int call_info_menu = 2131886080;
			
			public const int conversation_context_menu = 2131886081;
			
			public const int conversation_menu = 2131886082;
			
			public const int file_fullview_menu = 2131886083;
			
			public const int files_context_menu = 2131886084;
			
			public const int friends_search = 2131886085;
			
			public const int groupinfo_context_menu = 2131886086;
			
			public const int note_detail_menu = 2131886087;
			
			public const int notes_context_menu = 2131886088;
			
			public const int recents_context_menu = 2131886089;
			
			public const int userstatus_context_menu = 2131886090;
			
			static Menu() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
		
		public class Mipmap {
			
			public const int ic_launcher = 2130903040;
			
			static Mipmap() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap() {
			}
		}
		
		public class Raw {
			
			public const int beep = 2131296256;
			
			public const int busy = 2131296257;
			
			public const int call_waiting = 2131296258;
			
			public const int connecting = 2131296259;
			
			public const int Ding_Dong = 2131296260;
			
			public const int end_call = 2131296261;
			
			public const int network_lost = 2131296262;
			
			public const int reconnecting = 2131296263;
			
			public const int ringback = 2131296264;
			
			public const int Stepping_stones = 2131296265;
			
			static Raw() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw() {
			}
		}
	}
}
#pragma warning restore 1591
