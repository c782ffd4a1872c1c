#pragma warning disable 1591

namespace ZentaNo.Droid {
	public partial class Resource {
		
		public partial class Id {
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public partial class Integer {
			
			// aapt resource value: 0x7f080004
			public const int abc_config_activityDefaultDur = 2131230724;
			
			// aapt resource value: 0x7f080005
			public const int abc_config_activityShortDur = 2131230725;
			
			// aapt resource value: 0x7f080009
			public const int app_bar_elevation_anim_duration = 2131230729;
			
			// aapt resource value: 0x7f08000a
			public const int bottom_sheet_slide_duration = 2131230730;
			
			// aapt resource value: 0x7f080006
			public const int cancel_button_image_alpha = 2131230726;
			
			// aapt resource value: 0x7f080010
			public const int default_chart_donut_cost_amount = 2131230736;
			
			// aapt resource value: 0x7f080012
			public const int default_chart_donut_left_amount = 2131230738;
			
			// aapt resource value: 0x7f08000f
			public const int default_chart_donut_percent_used = 2131230735;
			
			// aapt resource value: 0x7f080011
			public const int default_chart_donut_used_amount = 2131230737;
			
			// aapt resource value: 0x7f080013
			public const int default_circle_indicator_orientation = 2131230739;
			
			// aapt resource value: 0x7f08000e
			public const int default_currency_textview_amount = 2131230734;
			
			// aapt resource value: 0x7f08000d
			public const int default_smooth_bars_orientation = 2131230733;
			
			// aapt resource value: 0x7f080014
			public const int default_title_indicator_footer_indicator_style = 2131230740;
			
			// aapt resource value: 0x7f080008
			public const int design_snackbar_text_max_lines = 2131230728;
			
			// aapt resource value: 0x7f080000
			public const int google_play_services_version = 2131230720;
			
			// aapt resource value: 0x7f08000b
			public const int hide_password_duration = 2131230731;
			
			// aapt resource value: 0x7f080001
			public const int mr_controller_volume_group_list_animation_duration_ms = 2131230721;
			
			// aapt resource value: 0x7f080002
			public const int mr_controller_volume_group_list_fade_in_duration_ms = 2131230722;
			
			// aapt resource value: 0x7f080003
			public const int mr_controller_volume_group_list_fade_out_duration_ms = 2131230723;
			
			// aapt resource value: 0x7f08000c
			public const int show_password_duration = 2131230732;
			
			// aapt resource value: 0x7f080007
			public const int status_bar_notification_info_maxnum = 2131230727;
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public class Interpolator {
			
			// aapt resource value: 0x7f070000
			public const int mr_fast_out_slow_in = 2131165184;
			
			// aapt resource value: 0x7f070001
			public const int mr_linear_out_slow_in = 2131165185;
			
			static Interpolator() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Interpolator() {
			}
		}
		
		public partial class Layout {
			
			// aapt resource value: 0x7f040000
			public const int abc_action_bar_title_item = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int abc_action_bar_up_container = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int abc_action_bar_view_list_nav_layout = 2130968578;
			
			// aapt resource value: 0x7f040003
			public const int abc_action_menu_item_layout = 2130968579;
			
			// aapt resource value: 0x7f040004
			public const int abc_action_menu_layout = 2130968580;
			
			// aapt resource value: 0x7f040005
			public const int abc_action_mode_bar = 2130968581;
			
			// aapt resource value: 0x7f040006
			public const int abc_action_mode_close_item_material = 2130968582;
			
			// aapt resource value: 0x7f040007
			public const int abc_activity_chooser_view = 2130968583;
			
			// aapt resource value: 0x7f040008
			public const int abc_activity_chooser_view_list_item = 2130968584;
			
			// aapt resource value: 0x7f040009
			public const int abc_alert_dialog_button_bar_material = 2130968585;
			
			// aapt resource value: 0x7f04000a
			public const int abc_alert_dialog_material = 2130968586;
			
			// aapt resource value: 0x7f04000b
			public const int abc_alert_dialog_title_material = 2130968587;
			
			// aapt resource value: 0x7f04000c
			public const int abc_dialog_title_material = 2130968588;
			
			// aapt resource value: 0x7f04000d
			public const int abc_expanded_menu_layout = 2130968589;
			
			// aapt resource value: 0x7f04000e
			public const int abc_list_menu_item_checkbox = 2130968590;
			
			// aapt resource value: 0x7f04000f
			public const int abc_list_menu_item_icon = 2130968591;
			
			// aapt resource value: 0x7f040010
			public const int abc_list_menu_item_layout = 2130968592;
			
			// aapt resource value: 0x7f040011
			public const int abc_list_menu_item_radio = 2130968593;
			
			// aapt resource value: 0x7f040012
			public const int abc_popup_menu_header_item_layout = 2130968594;
			
			// aapt resource value: 0x7f040013
			public const int abc_popup_menu_item_layout = 2130968595;
			
			// aapt resource value: 0x7f040014
			public const int abc_screen_content_include = 2130968596;
			
			// aapt resource value: 0x7f040015
			public const int abc_screen_simple = 2130968597;
			
			// aapt resource value: 0x7f040016
			public const int abc_screen_simple_overlay_action_mode = 2130968598;
			
			// aapt resource value: 0x7f040017
			public const int abc_screen_toolbar = 2130968599;
			
			// aapt resource value: 0x7f040018
			public const int abc_search_dropdown_item_icons_2line = 2130968600;
			
			// aapt resource value: 0x7f040019
			public const int abc_search_view = 2130968601;
			
			// aapt resource value: 0x7f04001a
			public const int abc_select_dialog_material = 2130968602;
			
			// aapt resource value: 0x7f04001b
			public const int account_cell_current_bill_overview = 2130968603;
			
			// aapt resource value: 0x7f04001c
			public const int account_cell_current_bill_overview__tablet = 2130968604;
			
			// aapt resource value: 0x7f04001d
			public const int account_cell_current_bill_overview_white = 2130968605;
			
			// aapt resource value: 0x7f04001e
			public const int account_cell_current_bill_overview_white__tablet = 2130968606;
			
			// aapt resource value: 0x7f04001f
			public const int account_fragment_account_total = 2130968607;
			
			// aapt resource value: 0x7f040020
			public const int account_fragment_account_total__tablet = 2130968608;
			
			// aapt resource value: 0x7f040021
			public const int account_fragment_current_bill = 2130968609;
			
			// aapt resource value: 0x7f040022
			public const int account_fragment_current_bill__tablet = 2130968610;
			
			// aapt resource value: 0x7f040023
			public const int account_fragment_current_bill_overview = 2130968611;
			
			// aapt resource value: 0x7f040024
			public const int account_fragment_current_bill_overview__tablet = 2130968612;
			
			// aapt resource value: 0x7f040025
			public const int account_fragment_current_bill_usage = 2130968613;
			
			// aapt resource value: 0x7f040026
			public const int account_fragment_current_bill_usage__tablet = 2130968614;
			
			// aapt resource value: 0x7f040027
			public const int account_fragment_dispute_bill = 2130968615;
			
			// aapt resource value: 0x7f040028
			public const int account_fragment_dispute_bill__tablet = 2130968616;
			
			// aapt resource value: 0x7f040029
			public const int account_fragment_how_do_i_pay = 2130968617;
			
			// aapt resource value: 0x7f04002a
			public const int account_fragment_how_do_i_pay_modal__tablet = 2130968618;
			
			// aapt resource value: 0x7f04002b
			public const int account_fragment_landing = 2130968619;
			
			// aapt resource value: 0x7f04002c
			public const int account_fragment_landing__tablet = 2130968620;
			
			// aapt resource value: 0x7f04002d
			public const int account_fragment_payment_history = 2130968621;
			
			// aapt resource value: 0x7f04002e
			public const int account_fragment_payment_history__tablet = 2130968622;
			
			// aapt resource value: 0x7f04002f
			public const int account_fragment_payment_history_detail = 2130968623;
			
			// aapt resource value: 0x7f040030
			public const int account_fragment_product_wallet = 2130968624;
			
			// aapt resource value: 0x7f040031
			public const int account_fragment_product_wallet__tablet = 2130968625;
			
			// aapt resource value: 0x7f040032
			public const int account_fragment_settings_billing_address = 2130968626;
			
			// aapt resource value: 0x7f040033
			public const int account_fragment_settings_billing_address__tablet = 2130968627;
			
			// aapt resource value: 0x7f040034
			public const int account_fragment_settings_case_contact = 2130968628;
			
			// aapt resource value: 0x7f040035
			public const int account_fragment_settings_case_contact__tablet = 2130968629;
			
			// aapt resource value: 0x7f040036
			public const int account_fragment_settings_contact_details = 2130968630;
			
			// aapt resource value: 0x7f040037
			public const int account_fragment_settings_contact_details__tablet = 2130968631;
			
			// aapt resource value: 0x7f040038
			public const int account_fragment_settings_landing = 2130968632;
			
			// aapt resource value: 0x7f040039
			public const int account_fragment_settings_landing__tablet = 2130968633;
			
			// aapt resource value: 0x7f04003a
			public const int account_fragment_settings_personal_details = 2130968634;
			
			// aapt resource value: 0x7f04003b
			public const int account_fragment_settings_personal_details__tablet = 2130968635;
			
			// aapt resource value: 0x7f04003c
			public const int account_fragment_settings_physical_address = 2130968636;
			
			// aapt resource value: 0x7f04003d
			public const int account_fragment_settings_physical_address__tablet = 2130968637;
			
			// aapt resource value: 0x7f04003e
			public const int account_item_template_payment_history = 2130968638;
			
			// aapt resource value: 0x7f04003f
			public const int account_item_template_payment_history__tablet = 2130968639;
			
			// aapt resource value: 0x7f040040
			public const int account_item_template_product_wallet = 2130968640;
			
			// aapt resource value: 0x7f040041
			public const int account_item_template_product_wallet__tablet = 2130968641;
			
			// aapt resource value: 0x7f040042
			public const int account_item_template_settings_billing_address = 2130968642;
			
			// aapt resource value: 0x7f040043
			public const int account_item_template_settings_contact_details_email = 2130968643;
			
			// aapt resource value: 0x7f040044
			public const int account_item_template_settings_contact_details_landline = 2130968644;
			
			// aapt resource value: 0x7f040045
			public const int account_item_template_settings_contact_details_mobile = 2130968645;
			
			// aapt resource value: 0x7f040046
			public const int activity_deregister = 2130968646;
			
			// aapt resource value: 0x7f040047
			public const int activity_deregister_layout_tablet = 2130968647;
			
			// aapt resource value: 0x7f040048
			public const int activity_generic_container = 2130968648;
			
			// aapt resource value: 0x7f040049
			public const int activity_generic_container_two_panel_tablet = 2130968649;
			
			// aapt resource value: 0x7f04004a
			public const int activity_generic_web_view = 2130968650;
			
			// aapt resource value: 0x7f04004b
			public const int activity_inbox_archive = 2130968651;
			
			// aapt resource value: 0x7f04004c
			public const int activity_inbox_archive_tablet = 2130968652;
			
			// aapt resource value: 0x7f04004d
			public const int activity_inbox_main = 2130968653;
			
			// aapt resource value: 0x7f04004e
			public const int activity_inbox_main_tablet = 2130968654;
			
			// aapt resource value: 0x7f04004f
			public const int activity_inbox_message = 2130968655;
			
			// aapt resource value: 0x7f040050
			public const int activity_inbox_message_tablet = 2130968656;
			
			// aapt resource value: 0x7f040051
			public const int activity_update_required = 2130968657;
			
			// aapt resource value: 0x7f040052
			public const int activity_update_required__tablet = 2130968658;
			
			// aapt resource value: 0x7f040053
			public const int activity_webview = 2130968659;
			
			// aapt resource value: 0x7f040054
			public const int advance_topup_template = 2130968660;
			
			// aapt resource value: 0x7f040055
			public const int advance_topup_template_tablet = 2130968661;
			
			// aapt resource value: 0x7f040056
			public const int appbar_command_centre_tablet = 2130968662;
			
			// aapt resource value: 0x7f040057
			public const int appbar_globalnav = 2130968663;
			
			// aapt resource value: 0x7f040058
			public const int appbar_globalnav__tablet = 2130968664;
			
			// aapt resource value: 0x7f040059
			public const int appbar_loggedout__tablet = 2130968665;
			
			// aapt resource value: 0x7f04005a
			public const int appbar_modal = 2130968666;
			
			// aapt resource value: 0x7f04005b
			public const int appbar_modal_inbox = 2130968667;
			
			// aapt resource value: 0x7f04005c
			public const int appbar_modal_tablet = 2130968668;
			
			// aapt resource value: 0x7f04005d
			public const int appbar_search_state = 2130968669;
			
			// aapt resource value: 0x7f04005e
			public const int command_centre_fragment_manage = 2130968670;
			
			// aapt resource value: 0x7f04005f
			public const int command_centre_fragment_no_items__tablet = 2130968671;
			
			// aapt resource value: 0x7f040060
			public const int command_centre_fragment_subscription = 2130968672;
			
			// aapt resource value: 0x7f040061
			public const int command_centre_fragment_top_up = 2130968673;
			
			// aapt resource value: 0x7f040062
			public const int command_centre_item_template = 2130968674;
			
			// aapt resource value: 0x7f040063
			public const int command_centre_item_template__tablet = 2130968675;
			
			// aapt resource value: 0x7f040064
			public const int dashboard_bill_list_item = 2130968676;
			
			// aapt resource value: 0x7f040065
			public const int dashboard_bill_list_item__tablet = 2130968677;
			
			// aapt resource value: 0x7f040066
			public const int dashboard_item_spinner = 2130968678;
			
			// aapt resource value: 0x7f040067
			public const int dashboard_item_template_bill = 2130968679;
			
			// aapt resource value: 0x7f040068
			public const int dashboard_item_template_bill__tablet = 2130968680;
			
			// aapt resource value: 0x7f040069
			public const int dashboard_spinner = 2130968681;
			
			// aapt resource value: 0x7f04006a
			public const int design_bottom_navigation_item = 2130968682;
			
			// aapt resource value: 0x7f04006b
			public const int design_bottom_sheet_dialog = 2130968683;
			
			// aapt resource value: 0x7f04006c
			public const int design_layout_snackbar = 2130968684;
			
			// aapt resource value: 0x7f04006d
			public const int design_layout_snackbar_include = 2130968685;
			
			// aapt resource value: 0x7f04006e
			public const int design_layout_tab_icon = 2130968686;
			
			// aapt resource value: 0x7f04006f
			public const int design_layout_tab_text = 2130968687;
			
			// aapt resource value: 0x7f040070
			public const int design_menu_item_action_area = 2130968688;
			
			// aapt resource value: 0x7f040071
			public const int design_navigation_item = 2130968689;
			
			// aapt resource value: 0x7f040072
			public const int design_navigation_item_header = 2130968690;
			
			// aapt resource value: 0x7f040073
			public const int design_navigation_item_separator = 2130968691;
			
			// aapt resource value: 0x7f040074
			public const int design_navigation_item_subheader = 2130968692;
			
			// aapt resource value: 0x7f040075
			public const int design_navigation_menu = 2130968693;
			
			// aapt resource value: 0x7f040076
			public const int design_navigation_menu_item = 2130968694;
			
			// aapt resource value: 0x7f040077
			public const int design_text_input_password_icon = 2130968695;
			
			// aapt resource value: 0x7f040078
			public const int dispute_logged = 2130968696;
			
			// aapt resource value: 0x7f040079
			public const int dropdown_spinner = 2130968697;
			
			// aapt resource value: 0x7f04007a
			public const int dropdown_spinner_multiline = 2130968698;
			
			// aapt resource value: 0x7f04007b
			public const int empty_container_activity_tablet = 2130968699;
			
			// aapt resource value: 0x7f04007c
			public const int fragment_bill_eft = 2130968700;
			
			// aapt resource value: 0x7f04007d
			public const int fragment_bill_eft_tablet = 2130968701;
			
			// aapt resource value: 0x7f04007e
			public const int fragment_bill_email = 2130968702;
			
			// aapt resource value: 0x7f04007f
			public const int fragment_bill_email_final = 2130968703;
			
			// aapt resource value: 0x7f040080
			public const int fragment_bill_email_otp = 2130968704;
			
			// aapt resource value: 0x7f040081
			public const int fragment_bill_email_otp_tablet = 2130968705;
			
			// aapt resource value: 0x7f040082
			public const int fragment_bill_email_tablet = 2130968706;
			
			// aapt resource value: 0x7f040083
			public const int fragment_dashboard = 2130968707;
			
			// aapt resource value: 0x7f040084
			public const int fragment_dashboard__tablet = 2130968708;
			
			// aapt resource value: 0x7f040085
			public const int fragment_dashboard_onnet_side_nav__tablet = 2130968709;
			
			// aapt resource value: 0x7f040086
			public const int fragment_dashboard_side_nav__tablet = 2130968710;
			
			// aapt resource value: 0x7f040087
			public const int fragment_deregister_nav_tablet = 2130968711;
			
			// aapt resource value: 0x7f040088
			public const int fragment_log_a_fault_nav_tablet = 2130968712;
			
			// aapt resource value: 0x7f040089
			public const int fragment_log_fault_landing = 2130968713;
			
			// aapt resource value: 0x7f04008a
			public const int fragment_log_fault_landing_Tablet = 2130968714;
			
			// aapt resource value: 0x7f04008b
			public const int fragment_my_bill_nav_tablet = 2130968715;
			
			// aapt resource value: 0x7f04008c
			public const int fragment_proceedtologin_tablet = 2130968716;
			
			// aapt resource value: 0x7f04008d
			public const int fragment_products_content = 2130968717;
			
			// aapt resource value: 0x7f04008e
			public const int fragment_profile_change_password = 2130968718;
			
			// aapt resource value: 0x7f04008f
			public const int fragment_profile_change_password_tablet = 2130968719;
			
			// aapt resource value: 0x7f040090
			public const int fragment_profile_container = 2130968720;
			
			// aapt resource value: 0x7f040091
			public const int fragment_tutorial = 2130968721;
			
			// aapt resource value: 0x7f040092
			public const int fragment_tutorial__tablet = 2130968722;
			
			// aapt resource value: 0x7f040093
			public const int fragment_usage_history_chart = 2130968723;
			
			// aapt resource value: 0x7f040094
			public const int fragment_usage_history_chart__tablet = 2130968724;
			
			// aapt resource value: 0x7f040095
			public const int fragment_welcome_first_sign_in = 2130968725;
			
			// aapt resource value: 0x7f040096
			public const int fragment_welcome_first_sign_in__tablet = 2130968726;
			
			// aapt resource value: 0x7f040097
			public const int get_help_activity_email = 2130968727;
			
			// aapt resource value: 0x7f040098
			public const int get_help_activity_phone = 2130968728;
			
			// aapt resource value: 0x7f040099
			public const int get_help_activity_sms = 2130968729;
			
			// aapt resource value: 0x7f04009a
			public const int get_help_fragment_generic_subview = 2130968730;
			
			// aapt resource value: 0x7f04009b
			public const int get_help_fragment_generic_subview_tablet = 2130968731;
			
			// aapt resource value: 0x7f04009c
			public const int get_help_fragment_landing = 2130968732;
			
			// aapt resource value: 0x7f04009d
			public const int get_help_fragment_sms__tablet = 2130968733;
			
			// aapt resource value: 0x7f04009e
			public const int get_help_item_template = 2130968734;
			
			// aapt resource value: 0x7f04009f
			public const int get_help_item_template__tablet = 2130968735;
			
			// aapt resource value: 0x7f0400a0
			public const int get_help_layout_askcommunity = 2130968736;
			
			// aapt resource value: 0x7f0400a1
			public const int get_help_layout_askcommunity__tablet = 2130968737;
			
			// aapt resource value: 0x7f0400a2
			public const int globalnav_activity_onnet_container = 2130968738;
			
			// aapt resource value: 0x7f0400a3
			public const int globalnav_activity_onnet_container__tablet = 2130968739;
			
			// aapt resource value: 0x7f0400a4
			public const int globalnav_activity_postlogin_container = 2130968740;
			
			// aapt resource value: 0x7f0400a5
			public const int globalnav_activity_postlogin_container__tablet = 2130968741;
			
			// aapt resource value: 0x7f0400a6
			public const int globalnav_tab_layout = 2130968742;
			
			// aapt resource value: 0x7f0400a7
			public const int globalnav_tab_layout__tablet = 2130968743;
			
			// aapt resource value: 0x7f0400a8
			public const int item_spinner = 2130968744;
			
			// aapt resource value: 0x7f0400a9
			public const int item_spinner_multiline = 2130968745;
			
			// aapt resource value: 0x7f0400aa
			public const int launchscreen_menuitem_template = 2130968746;
			
			// aapt resource value: 0x7f0400ab
			public const int list_item_inbox_archive = 2130968747;
			
			// aapt resource value: 0x7f0400ac
			public const int list_item_inbox_archive_tablet = 2130968748;
			
			// aapt resource value: 0x7f0400ad
			public const int list_item_inbox_main = 2130968749;
			
			// aapt resource value: 0x7f0400ae
			public const int list_item_inbox_main_tablet = 2130968750;
			
			// aapt resource value: 0x7f0400af
			public const int list_item_my_product_balance = 2130968751;
			
			// aapt resource value: 0x7f0400b0
			public const int log_a_fault_item_template_tablet = 2130968752;
			
			// aapt resource value: 0x7f0400b1
			public const int log_fault_item_template = 2130968753;
			
			// aapt resource value: 0x7f0400b2
			public const int login_activity_container = 2130968754;
			
			// aapt resource value: 0x7f0400b3
			public const int login_activity_container__tablet = 2130968755;
			
			// aapt resource value: 0x7f0400b4
			public const int login_fragment_forgotten_credentials = 2130968756;
			
			// aapt resource value: 0x7f0400b5
			public const int login_fragment_forgotten_credentials__tablet = 2130968757;
			
			// aapt resource value: 0x7f0400b6
			public const int login_fragment_forgotten_credentials_sent = 2130968758;
			
			// aapt resource value: 0x7f0400b7
			public const int login_fragment_forgotten_password = 2130968759;
			
			// aapt resource value: 0x7f0400b8
			public const int login_fragment_forgotten_password__tablet = 2130968760;
			
			// aapt resource value: 0x7f0400b9
			public const int login_fragment_forgotten_password_otp = 2130968761;
			
			// aapt resource value: 0x7f0400ba
			public const int login_fragment_forgotten_password_otp__tablet = 2130968762;
			
			// aapt resource value: 0x7f0400bb
			public const int login_fragment_forgotten_password_reset = 2130968763;
			
			// aapt resource value: 0x7f0400bc
			public const int login_fragment_forgotten_password_reset__tablet = 2130968764;
			
			// aapt resource value: 0x7f0400bd
			public const int login_fragment_forgotten_password_reset_done = 2130968765;
			
			// aapt resource value: 0x7f0400be
			public const int login_fragment_forgotten_password_reset_done__tablet = 2130968766;
			
			// aapt resource value: 0x7f0400bf
			public const int login_fragment_landing = 2130968767;
			
			// aapt resource value: 0x7f0400c0
			public const int login_fragment_landing__tablet = 2130968768;
			
			// aapt resource value: 0x7f0400c1
			public const int login_fragment_link_account_step1 = 2130968769;
			
			// aapt resource value: 0x7f0400c2
			public const int login_fragment_link_account_step1__tablet = 2130968770;
			
			// aapt resource value: 0x7f0400c3
			public const int login_fragment_link_account_step2 = 2130968771;
			
			// aapt resource value: 0x7f0400c4
			public const int login_fragment_link_account_step2__tablet = 2130968772;
			
			// aapt resource value: 0x7f0400c5
			public const int login_fragment_link_account_step3 = 2130968773;
			
			// aapt resource value: 0x7f0400c6
			public const int login_fragment_link_account_step3__tablet = 2130968774;
			
			// aapt resource value: 0x7f0400c7
			public const int login_fragment_link_account_step4 = 2130968775;
			
			// aapt resource value: 0x7f0400c8
			public const int login_fragment_link_account_step4__tablet = 2130968776;
			
			// aapt resource value: 0x7f0400c9
			public const int login_item_template_link_account_step4 = 2130968777;
			
			// aapt resource value: 0x7f0400ca
			public const int login_item_template_link_account_step4__tablet = 2130968778;
			
			// aapt resource value: 0x7f0400cb
			public const int login_layout_link_account_terms_and_conditions = 2130968779;
			
			// aapt resource value: 0x7f0400cc
			public const int login_layout_link_account_terms_and_conditions__tablet = 2130968780;
			
			// aapt resource value: 0x7f0400cd
			public const int menu_help_tablet = 2130968781;
			
			// aapt resource value: 0x7f0400ce
			public const int menu_mybill = 2130968782;
			
			// aapt resource value: 0x7f0400cf
			public const int menu_mybill_tablet = 2130968783;
			
			// aapt resource value: 0x7f0400d0
			public const int menu_myprofile_tablet = 2130968784;
			
			// aapt resource value: 0x7f0400d1
			public const int modal_avatar_popup = 2130968785;
			
			// aapt resource value: 0x7f0400d2
			public const int modal_avatar_popup_tablet = 2130968786;
			
			// aapt resource value: 0x7f0400d3
			public const int modal_avatar_selected_popup = 2130968787;
			
			// aapt resource value: 0x7f0400d4
			public const int modal_avatar_selected_popup_tablet = 2130968788;
			
			// aapt resource value: 0x7f0400d5
			public const int modal_dispute_logged_tablet = 2130968789;
			
			// aapt resource value: 0x7f0400d6
			public const int modal_email_bill_final_tablet = 2130968790;
			
			// aapt resource value: 0x7f0400d7
			public const int modal_generic_popup = 2130968791;
			
			// aapt resource value: 0x7f0400d8
			public const int modal_generic_popup_confirmation_tablet = 2130968792;
			
			// aapt resource value: 0x7f0400d9
			public const int modal_generic_two_button_sidebyside_popup = 2130968793;
			
			// aapt resource value: 0x7f0400da
			public const int modal_generic_two_button_stacked_popup = 2130968794;
			
			// aapt resource value: 0x7f0400db
			public const int modal_loader = 2130968795;
			
			// aapt resource value: 0x7f0400dc
			public const int modal_not_myaccount_popup = 2130968796;
			
			// aapt resource value: 0x7f0400dd
			public const int modal_pink_notification_popup = 2130968797;
			
			// aapt resource value: 0x7f0400de
			public const int modal_purple_notification_popup = 2130968798;
			
			// aapt resource value: 0x7f0400df
			public const int modal_search = 2130968799;
			
			// aapt resource value: 0x7f0400e0
			public const int model_payment_history_invoice = 2130968800;
			
			// aapt resource value: 0x7f0400e1
			public const int mr_chooser_dialog = 2130968801;
			
			// aapt resource value: 0x7f0400e2
			public const int mr_chooser_list_item = 2130968802;
			
			// aapt resource value: 0x7f0400e3
			public const int mr_controller_material_dialog_b = 2130968803;
			
			// aapt resource value: 0x7f0400e4
			public const int mr_controller_volume_item = 2130968804;
			
			// aapt resource value: 0x7f0400e5
			public const int mr_playback_control = 2130968805;
			
			// aapt resource value: 0x7f0400e6
			public const int mr_volume_control = 2130968806;
			
			// aapt resource value: 0x7f0400e7
			public const int my_bill_account_item_template = 2130968807;
			
			// aapt resource value: 0x7f0400e8
			public const int my_bill_account_item_template_tablet = 2130968808;
			
			// aapt resource value: 0x7f0400e9
			public const int my_bill_current_bill_usage_one_time_fees_item_template = 2130968809;
			
			// aapt resource value: 0x7f0400ea
			public const int my_bill_current_bill_usage_recurring_fees_item_template = 2130968810;
			
			// aapt resource value: 0x7f0400eb
			public const int my_bill_item_template = 2130968811;
			
			// aapt resource value: 0x7f0400ec
			public const int my_bill_item_template_tablet = 2130968812;
			
			// aapt resource value: 0x7f0400ed
			public const int my_bill_viewpager = 2130968813;
			
			// aapt resource value: 0x7f0400ee
			public const int my_products_fault_listitem_template = 2130968814;
			
			// aapt resource value: 0x7f0400ef
			public const int my_products_log_an_issue_existing_faults_item_template = 2130968815;
			
			// aapt resource value: 0x7f0400f0
			public const int my_products_log_an_issue_existing_faults_item_template_tablet = 2130968816;
			
			// aapt resource value: 0x7f0400f1
			public const int my_products_log_an_issue_failed_tablet = 2130968817;
			
			// aapt resource value: 0x7f0400f2
			public const int my_products_log_an_issue_success_tablet = 2130968818;
			
			// aapt resource value: 0x7f0400f3
			public const int my_products_log_an_issue_test_data_item_template = 2130968819;
			
			// aapt resource value: 0x7f0400f4
			public const int my_products_log_an_issue_tests = 2130968820;
			
			// aapt resource value: 0x7f0400f5
			public const int notification_action = 2130968821;
			
			// aapt resource value: 0x7f0400f6
			public const int notification_action_tombstone = 2130968822;
			
			// aapt resource value: 0x7f0400f7
			public const int notification_media_action = 2130968823;
			
			// aapt resource value: 0x7f0400f8
			public const int notification_media_cancel_action = 2130968824;
			
			// aapt resource value: 0x7f0400f9
			public const int notification_template_big_media = 2130968825;
			
			// aapt resource value: 0x7f0400fa
			public const int notification_template_big_media_custom = 2130968826;
			
			// aapt resource value: 0x7f0400fb
			public const int notification_template_big_media_narrow = 2130968827;
			
			// aapt resource value: 0x7f0400fc
			public const int notification_template_big_media_narrow_custom = 2130968828;
			
			// aapt resource value: 0x7f0400fd
			public const int notification_template_custom_big = 2130968829;
			
			// aapt resource value: 0x7f0400fe
			public const int notification_template_icon_group = 2130968830;
			
			// aapt resource value: 0x7f0400ff
			public const int notification_template_lines_media = 2130968831;
			
			// aapt resource value: 0x7f040100
			public const int notification_template_media = 2130968832;
			
			// aapt resource value: 0x7f040101
			public const int notification_template_media_custom = 2130968833;
			
			// aapt resource value: 0x7f040102
			public const int notification_template_part_chronometer = 2130968834;
			
			// aapt resource value: 0x7f040103
			public const int notification_template_part_time = 2130968835;
			
			// aapt resource value: 0x7f040104
			public const int pay_bill_final_modal_tablet = 2130968836;
			
			// aapt resource value: 0x7f040105
			public const int paybill = 2130968837;
			
			// aapt resource value: 0x7f040106
			public const int paybill_confirm = 2130968838;
			
			// aapt resource value: 0x7f040107
			public const int paybill_final = 2130968839;
			
			// aapt resource value: 0x7f040108
			public const int paybill_tablet = 2130968840;
			
			// aapt resource value: 0x7f040109
			public const int paybill_webview = 2130968841;
			
			// aapt resource value: 0x7f04010a
			public const int paybill_webview_tablet = 2130968842;
			
			// aapt resource value: 0x7f04010b
			public const int products_activity_command_centre = 2130968843;
			
			// aapt resource value: 0x7f04010c
			public const int products_activity_command_centre__tablet = 2130968844;
			
			// aapt resource value: 0x7f04010d
			public const int products_fragment_landing_page = 2130968845;
			
			// aapt resource value: 0x7f04010e
			public const int products_fragment_landing_page__tablet = 2130968846;
			
			// aapt resource value: 0x7f04010f
			public const int products_fragment_manage_Accept_confirmation_contentservices = 2130968847;
			
			// aapt resource value: 0x7f040110
			public const int products_fragment_manage_Accept_confirmation_contentservicesTablet = 2130968848;
			
			// aapt resource value: 0x7f040111
			public const int products_fragment_manage_blacklist = 2130968849;
			
			// aapt resource value: 0x7f040112
			public const int products_fragment_manage_blacklist__tablet = 2130968850;
			
			// aapt resource value: 0x7f040113
			public const int products_fragment_manage_cancel_confirmation_contentservices = 2130968851;
			
			// aapt resource value: 0x7f040114
			public const int products_fragment_manage_cancel_confirmation_contentservices_Tablet = 2130968852;
			
			// aapt resource value: 0x7f040115
			public const int products_fragment_manage_international_roaming = 2130968853;
			
			// aapt resource value: 0x7f040116
			public const int products_fragment_manage_international_roaming__tablet = 2130968854;
			
			// aapt resource value: 0x7f040117
			public const int products_fragment_manage_log_an_issue_contact_form = 2130968855;
			
			// aapt resource value: 0x7f040118
			public const int products_fragment_manage_log_an_issue_contact_form__tablet = 2130968856;
			
			// aapt resource value: 0x7f040119
			public const int products_fragment_manage_log_an_issue_existing_issues = 2130968857;
			
			// aapt resource value: 0x7f04011a
			public const int products_fragment_manage_log_an_issue_existing_issues__tablet = 2130968858;
			
			// aapt resource value: 0x7f04011b
			public const int products_fragment_manage_log_an_issue_landing = 2130968859;
			
			// aapt resource value: 0x7f04011c
			public const int products_fragment_manage_log_an_issue_landing_tablet = 2130968860;
			
			// aapt resource value: 0x7f04011d
			public const int products_fragment_manage_move_line_step_1 = 2130968861;
			
			// aapt resource value: 0x7f04011e
			public const int products_fragment_manage_move_line_step_1__tablet = 2130968862;
			
			// aapt resource value: 0x7f04011f
			public const int products_fragment_manage_move_line_step_2 = 2130968863;
			
			// aapt resource value: 0x7f040120
			public const int products_fragment_manage_move_line_step_2__tablet = 2130968864;
			
			// aapt resource value: 0x7f040121
			public const int products_fragment_manage_move_line_step_3 = 2130968865;
			
			// aapt resource value: 0x7f040122
			public const int products_fragment_manage_move_line_step_3__tablet = 2130968866;
			
			// aapt resource value: 0x7f040123
			public const int products_fragment_manage_move_line_step_4 = 2130968867;
			
			// aapt resource value: 0x7f040124
			public const int products_fragment_manage_move_line_step_4__tablet = 2130968868;
			
			// aapt resource value: 0x7f040125
			public const int products_fragment_manage_move_line_step_5 = 2130968869;
			
			// aapt resource value: 0x7f040126
			public const int products_fragment_manage_move_line_step_5__tablet = 2130968870;
			
			// aapt resource value: 0x7f040127
			public const int products_fragment_manage_multi_sim = 2130968871;
			
			// aapt resource value: 0x7f040128
			public const int products_fragment_manage_multi_sim__tablet = 2130968872;
			
			// aapt resource value: 0x7f040129
			public const int products_fragment_manage_out_of_bundle = 2130968873;
			
			// aapt resource value: 0x7f04012a
			public const int products_fragment_manage_out_of_bundle_success = 2130968874;
			
			// aapt resource value: 0x7f04012b
			public const int products_fragment_manage_out_of_bundle_tablet = 2130968875;
			
			// aapt resource value: 0x7f04012c
			public const int products_fragment_manage_puk_step1 = 2130968876;
			
			// aapt resource value: 0x7f04012d
			public const int products_fragment_manage_puk_step1__tablet = 2130968877;
			
			// aapt resource value: 0x7f04012e
			public const int products_fragment_manage_puk_step2 = 2130968878;
			
			// aapt resource value: 0x7f04012f
			public const int products_fragment_manage_puk_step2__tablet = 2130968879;
			
			// aapt resource value: 0x7f040130
			public const int products_fragment_manage_Reject_confirmation_contentservices = 2130968880;
			
			// aapt resource value: 0x7f040131
			public const int products_fragment_manage_Reject_confirmation_contentservicesTablet = 2130968881;
			
			// aapt resource value: 0x7f040132
			public const int products_fragment_manage_security_settings = 2130968882;
			
			// aapt resource value: 0x7f040133
			public const int products_fragment_manage_security_settings__tablet = 2130968883;
			
			// aapt resource value: 0x7f040134
			public const int products_fragment_manage_set_spend_limit = 2130968884;
			
			// aapt resource value: 0x7f040135
			public const int products_fragment_manage_set_spend_limit__tablet = 2130968885;
			
			// aapt resource value: 0x7f040136
			public const int products_fragment_manage_set_spend_limit_confirm = 2130968886;
			
			// aapt resource value: 0x7f040137
			public const int products_fragment_manage_set_spend_limit_confirm__modal__tablet = 2130968887;
			
			// aapt resource value: 0x7f040138
			public const int products_fragment_manage_set_spend_limit_success = 2130968888;
			
			// aapt resource value: 0x7f040139
			public const int products_fragment_manage_set_spend_limit_success__modal__tablet = 2130968889;
			
			// aapt resource value: 0x7f04013a
			public const int products_fragment_manage_top_up_advance_success_tablet = 2130968890;
			
			// aapt resource value: 0x7f04013b
			public const int products_fragment_manage_top_up_success = 2130968891;
			
			// aapt resource value: 0x7f04013c
			public const int products_fragment_manage_top_up_success_tablet = 2130968892;
			
			// aapt resource value: 0x7f04013d
			public const int products_fragment_manage_transfer_airtime = 2130968893;
			
			// aapt resource value: 0x7f04013e
			public const int products_fragment_manage_transfer_airtime__tablet = 2130968894;
			
			// aapt resource value: 0x7f04013f
			public const int products_fragment_manage_transfer_airtime_failure = 2130968895;
			
			// aapt resource value: 0x7f040140
			public const int products_fragment_manage_transfer_airtime_failure__modal__tablet = 2130968896;
			
			// aapt resource value: 0x7f040141
			public const int products_fragment_manage_transfer_airtime_otp = 2130968897;
			
			// aapt resource value: 0x7f040142
			public const int products_fragment_manage_transfer_airtime_otp__tablet = 2130968898;
			
			// aapt resource value: 0x7f040143
			public const int products_fragment_manage_transfer_airtime_success = 2130968899;
			
			// aapt resource value: 0x7f040144
			public const int products_fragment_manage_transfer_airtime_success__modal__tablet = 2130968900;
			
			// aapt resource value: 0x7f040145
			public const int products_fragment_manage_transfer_data = 2130968901;
			
			// aapt resource value: 0x7f040146
			public const int products_fragment_manage_transfer_data_failure = 2130968902;
			
			// aapt resource value: 0x7f040147
			public const int products_fragment_manage_transfer_data_otp = 2130968903;
			
			// aapt resource value: 0x7f040148
			public const int products_fragment_manage_transfer_data_step1 = 2130968904;
			
			// aapt resource value: 0x7f040149
			public const int products_fragment_manage_transfer_data_step1Tablet = 2130968905;
			
			// aapt resource value: 0x7f04014a
			public const int products_fragment_manage_transfer_data_success = 2130968906;
			
			// aapt resource value: 0x7f04014b
			public const int products_fragment_manage_transfer_data_success_model_tablet = 2130968907;
			
			// aapt resource value: 0x7f04014c
			public const int products_fragment_manage_transfer_data_tablet = 2130968908;
			
			// aapt resource value: 0x7f04014d
			public const int products_fragment_personal_dashboard_container = 2130968909;
			
			// aapt resource value: 0x7f04014e
			public const int products_fragment_personal_dashboard_container__tablet = 2130968910;
			
			// aapt resource value: 0x7f04014f
			public const int products_fragment_personal_dashboard_container_side_menu__tablet = 2130968911;
			
			// aapt resource value: 0x7f040150
			public const int products_fragment_personal_dashboard_data = 2130968912;
			
			// aapt resource value: 0x7f040151
			public const int products_fragment_personal_dashboard_data__tablet = 2130968913;
			
			// aapt resource value: 0x7f040152
			public const int products_fragment_personal_dashboard_sms = 2130968914;
			
			// aapt resource value: 0x7f040153
			public const int products_fragment_personal_dashboard_sms_tablet = 2130968915;
			
			// aapt resource value: 0x7f040154
			public const int products_fragment_personal_dashboard_voice = 2130968916;
			
			// aapt resource value: 0x7f040155
			public const int products_fragment_personal_dashboard_voice_tablet = 2130968917;
			
			// aapt resource value: 0x7f040156
			public const int products_fragment_personal_dashboard_wifi = 2130968918;
			
			// aapt resource value: 0x7f040157
			public const int products_fragment_personal_dashboard_wifi_tablet = 2130968919;
			
			// aapt resource value: 0x7f040158
			public const int products_fragment_subscription_content_services = 2130968920;
			
			// aapt resource value: 0x7f040159
			public const int products_fragment_subscription_content_services__tablet = 2130968921;
			
			// aapt resource value: 0x7f04015a
			public const int products_fragment_subscription_device_details = 2130968922;
			
			// aapt resource value: 0x7f04015b
			public const int products_fragment_subscription_device_details__tablet = 2130968923;
			
			// aapt resource value: 0x7f04015c
			public const int products_fragment_subscription_upgrade = 2130968924;
			
			// aapt resource value: 0x7f04015d
			public const int products_fragment_subscription_upgrade__tablet = 2130968925;
			
			// aapt resource value: 0x7f04015e
			public const int products_fragment_subscription_upgrade_step_2 = 2130968926;
			
			// aapt resource value: 0x7f04015f
			public const int products_fragment_subscription_upgrade_step_2__tablet = 2130968927;
			
			// aapt resource value: 0x7f040160
			public const int products_fragment_top_up_Advance = 2130968928;
			
			// aapt resource value: 0x7f040161
			public const int products_fragment_top_up_advance_history = 2130968929;
			
			// aapt resource value: 0x7f040162
			public const int products_fragment_top_up_advance_success = 2130968930;
			
			// aapt resource value: 0x7f040163
			public const int products_fragment_top_up_advance_success_tablet = 2130968931;
			
			// aapt resource value: 0x7f040164
			public const int products_fragment_top_up_advance_tablet = 2130968932;
			
			// aapt resource value: 0x7f040165
			public const int products_fragment_top_up_advance_tablet_history = 2130968933;
			
			// aapt resource value: 0x7f040166
			public const int products_fragment_top_up_redeem_voucher = 2130968934;
			
			// aapt resource value: 0x7f040167
			public const int products_fragment_top_up_redeem_voucher__tablet = 2130968935;
			
			// aapt resource value: 0x7f040168
			public const int products_fragment_top_up_redeem_voucher_comcent = 2130968936;
			
			// aapt resource value: 0x7f040169
			public const int products_fragment_top_up_redeem_voucher_comcent__tablet = 2130968937;
			
			// aapt resource value: 0x7f04016a
			public const int products_fragment_top_up_redeem_voucher_success = 2130968938;
			
			// aapt resource value: 0x7f04016b
			public const int products_fragment_top_up_redeem_voucher_success__modal__tablet = 2130968939;
			
			// aapt resource value: 0x7f04016c
			public const int products_fragment_topup_confirm_bundle = 2130968940;
			
			// aapt resource value: 0x7f04016d
			public const int products_fragment_topup_confirm_bundle__modal__tablet = 2130968941;
			
			// aapt resource value: 0x7f04016e
			public const int products_fragment_topup_data_bundles = 2130968942;
			
			// aapt resource value: 0x7f04016f
			public const int products_fragment_topup_data_bundles__tablet = 2130968943;
			
			// aapt resource value: 0x7f040170
			public const int products_fragment_topup_fixed_line_bundles = 2130968944;
			
			// aapt resource value: 0x7f040171
			public const int products_fragment_topup_fixed_line_bundles__tablet = 2130968945;
			
			// aapt resource value: 0x7f040172
			public const int products_fragment_topup_fixed_line_look_alike_bundles = 2130968946;
			
			// aapt resource value: 0x7f040173
			public const int products_fragment_topup_get_airtime = 2130968947;
			
			// aapt resource value: 0x7f040174
			public const int products_fragment_topup_get_airtime__tablet = 2130968948;
			
			// aapt resource value: 0x7f040175
			public const int products_fragment_topup_lit_bundles = 2130968949;
			
			// aapt resource value: 0x7f040176
			public const int products_fragment_topup_lit_bundles__tablet = 2130968950;
			
			// aapt resource value: 0x7f040177
			public const int products_fragment_topup_minute_bundles = 2130968951;
			
			// aapt resource value: 0x7f040178
			public const int products_fragment_topup_minute_bundles__tablet = 2130968952;
			
			// aapt resource value: 0x7f040179
			public const int products_fragment_topup_onthego_bundles = 2130968953;
			
			// aapt resource value: 0x7f04017a
			public const int products_fragment_topup_sms_mms_bundles = 2130968954;
			
			// aapt resource value: 0x7f04017b
			public const int products_fragment_topup_sms_mms_bundles_tablet = 2130968955;
			
			// aapt resource value: 0x7f04017c
			public const int products_fragment_topup_wifi_bundles = 2130968956;
			
			// aapt resource value: 0x7f04017d
			public const int products_fragment_topup_wifi_bundles_tablet = 2130968957;
			
			// aapt resource value: 0x7f04017e
			public const int products_item_template_landing = 2130968958;
			
			// aapt resource value: 0x7f04017f
			public const int products_item_template_landing__tablet = 2130968959;
			
			// aapt resource value: 0x7f040180
			public const int products_item_template_landing_billing_info__tablet = 2130968960;
			
			// aapt resource value: 0x7f040181
			public const int products_item_template_manage_move_line = 2130968961;
			
			// aapt resource value: 0x7f040182
			public const int products_item_template_manage_move_line__tablet = 2130968962;
			
			// aapt resource value: 0x7f040183
			public const int products_item_template_manage_multi_sim = 2130968963;
			
			// aapt resource value: 0x7f040184
			public const int products_item_template_manage_multi_sim__tablet = 2130968964;
			
			// aapt resource value: 0x7f040185
			public const int products_item_template_personal_dashboard_usage = 2130968965;
			
			// aapt resource value: 0x7f040186
			public const int products_item_template_personal_dashboard_usage__tablet = 2130968966;
			
			// aapt resource value: 0x7f040187
			public const int products_item_template_subscription_content_services = 2130968967;
			
			// aapt resource value: 0x7f040188
			public const int products_item_template_subscription_content_services__tablet = 2130968968;
			
			// aapt resource value: 0x7f040189
			public const int products_layout_header = 2130968969;
			
			// aapt resource value: 0x7f04018a
			public const int progress_chart = 2130968970;
			
			// aapt resource value: 0x7f04018b
			public const int progress_chart__tablet = 2130968971;
			
			// aapt resource value: 0x7f04018c
			public const int register_fragment_step1 = 2130968972;
			
			// aapt resource value: 0x7f04018d
			public const int register_fragment_step1__tablet = 2130968973;
			
			// aapt resource value: 0x7f04018e
			public const int register_fragment_step2 = 2130968974;
			
			// aapt resource value: 0x7f04018f
			public const int register_fragment_step2__tablet = 2130968975;
			
			// aapt resource value: 0x7f040190
			public const int select_dialog_item_material = 2130968976;
			
			// aapt resource value: 0x7f040191
			public const int select_dialog_multichoice_material = 2130968977;
			
			// aapt resource value: 0x7f040192
			public const int select_dialog_singlechoice_material = 2130968978;
			
			// aapt resource value: 0x7f040193
			public const int slide_out_menu_fragment_navigation = 2130968979;
			
			// aapt resource value: 0x7f040194
			public const int slide_out_menu_fragment_navigation__tablet = 2130968980;
			
			// aapt resource value: 0x7f040195
			public const int slide_out_menu_fragment_navigation_header = 2130968981;
			
			// aapt resource value: 0x7f040196
			public const int slide_out_menu_fragment_navigation_header__tablet = 2130968982;
			
			// aapt resource value: 0x7f040197
			public const int slide_out_menu_fragment_onnet_navigation = 2130968983;
			
			// aapt resource value: 0x7f040198
			public const int slide_out_menu_fragment_onnet_navigation__tablet = 2130968984;
			
			// aapt resource value: 0x7f040199
			public const int slide_out_menu_fragment_onnet_navigation_header = 2130968985;
			
			// aapt resource value: 0x7f04019a
			public const int slide_out_menu_fragment_onnet_navigation_header__tablet = 2130968986;
			
			// aapt resource value: 0x7f04019b
			public const int slide_out_menu_fragment_topup_quick_link = 2130968987;
			
			// aapt resource value: 0x7f04019c
			public const int slide_out_menu_fragment_topup_quick_link__tablet = 2130968988;
			
			// aapt resource value: 0x7f04019d
			public const int slide_out_menu_item_template = 2130968989;
			
			// aapt resource value: 0x7f04019e
			public const int slide_out_menu_item_template__tablet = 2130968990;
			
			// aapt resource value: 0x7f04019f
			public const int slide_out_menu_item_template_topup_quick_link = 2130968991;
			
			// aapt resource value: 0x7f0401a0
			public const int splash_activity_blank_screen = 2130968992;
			
			// aapt resource value: 0x7f0401a1
			public const int support_simple_spinner_dropdown_item = 2130968993;
			
			// aapt resource value: 0x7f0401a2
			public const int track_appointment_reschedule_success = 2130968994;
			
			// aapt resource value: 0x7f0401a3
			public const int track_appointment_reschedule_success_modal__tablet = 2130968995;
			
			// aapt resource value: 0x7f0401a4
			public const int track_fragment_appointment_cancel = 2130968996;
			
			// aapt resource value: 0x7f0401a5
			public const int track_fragment_appointment_cancel_modal__tablet = 2130968997;
			
			// aapt resource value: 0x7f0401a6
			public const int track_fragment_appointment_details = 2130968998;
			
			// aapt resource value: 0x7f0401a7
			public const int track_fragment_appointment_details__tablet = 2130968999;
			
			// aapt resource value: 0x7f0401a8
			public const int track_fragment_appointment_list = 2130969000;
			
			// aapt resource value: 0x7f0401a9
			public const int track_fragment_appointment_list__tablet = 2130969001;
			
			// aapt resource value: 0x7f0401aa
			public const int track_fragment_appointment_reschedule = 2130969002;
			
			// aapt resource value: 0x7f0401ab
			public const int track_fragment_appointment_reschedule__tablet = 2130969003;
			
			// aapt resource value: 0x7f0401ac
			public const int track_fragment_item_details = 2130969004;
			
			// aapt resource value: 0x7f0401ad
			public const int track_fragment_item_details__tablet = 2130969005;
			
			// aapt resource value: 0x7f0401ae
			public const int track_fragment_item_query = 2130969006;
			
			// aapt resource value: 0x7f0401af
			public const int track_fragment_item_query__tablet = 2130969007;
			
			// aapt resource value: 0x7f0401b0
			public const int track_fragment_listing = 2130969008;
			
			// aapt resource value: 0x7f0401b1
			public const int track_fragment_listing__tablet = 2130969009;
			
			// aapt resource value: 0x7f0401b2
			public const int track_fragment_menu = 2130969010;
			
			// aapt resource value: 0x7f0401b3
			public const int track_fragment_menu__tablet = 2130969011;
			
			// aapt resource value: 0x7f0401b4
			public const int track_fragment_orders__tablet = 2130969012;
			
			// aapt resource value: 0x7f0401b5
			public const int track_fragment_search = 2130969013;
			
			// aapt resource value: 0x7f0401b6
			public const int track_fragment_search__tablet = 2130969014;
			
			// aapt resource value: 0x7f0401b7
			public const int track_fragment_search_noresults = 2130969015;
			
			// aapt resource value: 0x7f0401b8
			public const int track_fragment_side_menu_loggedin__tablet = 2130969016;
			
			// aapt resource value: 0x7f0401b9
			public const int track_fragment_side_nav__tablet = 2130969017;
			
			// aapt resource value: 0x7f0401ba
			public const int track_item_template_appointment = 2130969018;
			
			// aapt resource value: 0x7f0401bb
			public const int track_item_template_appointment__tablet = 2130969019;
			
			// aapt resource value: 0x7f0401bc
			public const int track_item_template_listing_option = 2130969020;
			
			// aapt resource value: 0x7f0401bd
			public const int track_item_template_listing_option__tablet = 2130969021;
			
			// aapt resource value: 0x7f0401be
			public const int track_item_template_menu = 2130969022;
			
			// aapt resource value: 0x7f0401bf
			public const int track_item_template_menu__tablet = 2130969023;
			
			// aapt resource value: 0x7f0401c0
			public const int x_rand_popup = 2130969024;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public partial class Menu {
			
			// aapt resource value: 0x7f100000
			public const int menu_account_landing = 2131755008;
			
			// aapt resource value: 0x7f100001
			public const int menu_account_total = 2131755009;
			
			// aapt resource value: 0x7f100002
			public const int menu_dashboard = 2131755010;
			
			// aapt resource value: 0x7f100003
			public const int menu_products_landing = 2131755011;
			
			// aapt resource value: 0x7f100004
			public const int menu_track_landing = 2131755012;
			
			// aapt resource value: 0x7f100005
			public const int menu_track_search = 2131755013;
			
			static Menu() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
		
		public partial class Mipmap {
			
			// aapt resource value: 0x7f030000
			public const int prirodex_app_icon = 2130903040;
			
			static Mipmap() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap() {
			}
		}
	}
}
#pragma warning restore 1591
