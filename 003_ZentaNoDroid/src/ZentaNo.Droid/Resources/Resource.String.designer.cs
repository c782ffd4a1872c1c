#pragma warning disable 1591

namespace ZentaNo.Droid
{
	public partial class Resource
	{
		
		public partial class String
		{
			public const int ApplicationName = 2131296339;
			
			public const int Fixed = 2131296834;
			
			public const int Hello = 2131296338;
			
			public const int Top_10_journeys = 2131296833;
			
			public const int abc_action_bar_home_description = 2131296295;
			
			public const int abc_action_bar_home_description_format = 2131296296;
			
			public const int abc_action_bar_home_subtitle_description_format = 2131296297;
			
			public const int abc_action_bar_up_description = 2131296298;
			
			public const int abc_action_menu_overflow_description = 2131296299;
			
			public const int abc_action_mode_done = 2131296300;
			
			public const int abc_activity_chooser_view_see_all = 2131296301;
			
			public const int abc_activitychooserview_choose_application = 2131296302;
			
			public const int abc_capital_off = 2131296303;
			
			public const int abc_capital_on = 2131296304;
			
			public const int abc_font_family_body_1_material = 2131296316;
			
			public const int abc_font_family_body_2_material = 2131296317;
			
			public const int abc_font_family_button_material = 2131296318;
			
			public const int abc_font_family_caption_material = 2131296319;
			
			public const int abc_font_family_display_1_material = 2131296320;
			
			public const int abc_font_family_display_2_material = 2131296321;
			
			public const int abc_font_family_display_3_material = 2131296322;
			
			public const int abc_font_family_display_4_material = 2131296323;
			
			public const int abc_font_family_headline_material = 2131296324;
			
			public const int abc_font_family_menu_material = 2131296325;
			
			public const int abc_font_family_subhead_material = 2131296326;
			
			public const int abc_font_family_title_material = 2131296327;
			
			public const int abc_search_hint = 2131296305;
			
			public const int abc_searchview_description_clear = 2131296306;
			
			public const int abc_searchview_description_query = 2131296307;
			
			public const int abc_searchview_description_search = 2131296308;
			
			public const int abc_searchview_description_submit = 2131296309;
			
			public const int abc_searchview_description_voice = 2131296310;
			
			public const int abc_shareactionprovider_share_with = 2131296311;
			
			public const int abc_shareactionprovider_share_with_application = 2131296312;
			
			public const int abc_toolbar_collapse_description = 2131296313;
			
			public const int account_app_bar_account_settings = 2131296511;
			
			public const int account_bill_email_button_email = 2131296519;
			
			public const int account_bill_email_final_button_done = 2131296529;
			
			public const int account_bill_email_final_text_title = 2131296530;
			
			public const int account_bill_email_input_hint_email = 2131296520;
			
			public const int account_bill_email_otp_button_resend_otp = 2131296523;
			
			public const int account_bill_email_otp_button_submit = 2131296524;
			
			public const int account_bill_email_otp_input_hint_otp = 2131296525;
			
			public const int account_bill_email_otp_text_description = 2131296527;
			
			public const int account_bill_email_otp_text_requirement = 2131296528;
			
			public const int account_bill_email_otp_text_title = 2131296526;
			
			public const int account_bill_email_text_email_address = 2131296522;
			
			public const int account_bill_email_text_title = 2131296521;
			
			public const int account_bill_menu_account_settings = 2131296518;
			
			public const int account_bill_menu_account_total = 2131296515;
			
			public const int account_bill_menu_current_bill = 2131296516;
			
			public const int account_bill_menu_payment_history = 2131296517;
			
			public const int account_current_bill_button_eft = 2131296590;
			
			public const int account_current_bill_button_how_do_I_pay = 2131296592;
			
			public const int account_current_bill_button_pay_now = 2131296591;
			
			public const int account_current_bill_overview_button_dispute = 2131296585;
			
			public const int account_current_bill_overview_button_email = 2131296586;
			
			public const int account_current_bill_overview_text_no_info = 2131296587;
			
			public const int account_current_bill_usage_button_dispute = 2131296588;
			
			public const int account_current_bill_usage_button_email = 2131296589;
			
			public const int account_current_bill_text_include_vat = 2131296593;
			
			public const int account_current_bill_text_title = 2131296596;
			
			public const int account_current_bill_text_total = 2131296594;
			
			public const int account_current_bill_text_total_with_vat = 2131296595;
			
			public const int account_eft_text_disclaimer = 2131296603;
			
			public const int account_how_do_pay_button_close = 2131296597;
			
			public const int account_how_do_pay_text_disclaimer = 2131296601;
			
			public const int account_how_do_pay_text_line_1 = 2131296598;
			
			public const int account_how_do_pay_text_line_2 = 2131296599;
			
			public const int account_how_do_pay_text_line_3 = 2131296600;
			
			public const int account_how_do_pay_text_title = 2131296602;
			
			public const int account_landing_button_shopping = 2131296514;
			
			public const int account_landing_left_panel = 2131296512;
			
			public const int account_landing_text_title = 2131296513;
			
			public const int account_menu_button_refresh = 2131296510;
			
			public const int account_pay_bill_button_cancel = 2131296537;
			
			public const int account_pay_bill_button_continue = 2131296536;
			
			public const int account_pay_bill_confirm_button_change = 2131296539;
			
			public const int account_pay_bill_confirm_button_continue = 2131296538;
			
			public const int account_pay_bill_input_hint_amount = 2131296534;
			
			public const int account_pay_bill_label_rand = 2131296535;
			
			public const int account_pay_bill_text_cards_accept = 2131296533;
			
			public const int account_pay_bill_text_description = 2131296531;
			
			public const int account_pay_bill_text_outstanding_amount = 2131296532;
			
			public const int account_payment_history_button_current_bill = 2131296549;
			
			public const int account_payment_history_detail_text_include_vat = 2131296553;
			
			public const int account_payment_history_detail_text_total = 2131296552;
			
			public const int account_payment_history_text_paid = 2131296551;
			
			public const int account_payment_history_text_title = 2131296550;
			
			public const int account_settings_billing_address_button_request_change = 2131296558;
			
			public const int account_settings_billing_address_input_hint_address = 2131296559;
			
			public const int account_settings_billing_address_input_hint_city = 2131296561;
			
			public const int account_settings_billing_address_input_hint_code = 2131296562;
			
			public const int account_settings_billing_address_input_hint_suburb = 2131296560;
			
			public const int account_settings_case_contact_button = 2131296584;
			
			public const int account_settings_case_contact_email = 2131296583;
			
			public const int account_settings_case_contact_number = 2131296582;
			
			public const int account_settings_case_contact_title = 2131296581;
			
			public const int account_settings_contact_details_button_request_change = 2131296570;
			
			public const int account_settings_contact_details_input_hint_email_address = 2131296567;
			
			public const int account_settings_contact_details_input_hint_landline_number = 2131296568;
			
			public const int account_settings_contact_details_input_hint_mobile_number = 2131296569;
			
			public const int account_settings_contact_details_label_email = 2131296566;
			
			public const int account_settings_contact_details_label_landline = 2131296565;
			
			public const int account_settings_contact_details_label_mobile = 2131296564;
			
			public const int account_settings_contact_details_text_description = 2131296563;
			
			public const int account_settings_menu_text_billing_address = 2131296555;
			
			public const int account_settings_menu_text_contact_details = 2131296557;
			
			public const int account_settings_menu_text_personal_details = 2131296554;
			
			public const int account_settings_menu_text_physical_address = 2131296556;
			
			public const int account_settings_personal_details_button_request_change = 2131296576;
			
			public const int account_settings_personal_details_input_hint_id_number = 2131296580;
			
			public const int account_settings_personal_details_input_hint_name = 2131296578;
			
			public const int account_settings_personal_details_input_hint_surname = 2131296579;
			
			public const int account_settings_personal_details_input_hint_title = 2131296577;
			
			public const int account_settings_physical_address_button_request_change = 2131296575;
			
			public const int account_settings_physical_address_input_hint_address = 2131296571;
			
			public const int account_settings_physical_address_input_hint_city = 2131296573;
			
			public const int account_settings_physical_address_input_hint_code = 2131296574;
			
			public const int account_settings_physical_address_input_hint_suburb = 2131296572;
			
			public const int account_total_button_current_account = 2131296544;
			
			public const int account_total_button_eft = 2131296540;
			
			public const int account_total_button_how_do_I_pay = 2131296542;
			
			public const int account_total_button_pay_now = 2131296541;
			
			public const int account_total_button_payment_history = 2131296543;
			
			public const int account_total_text_detail_balances = 2131296548;
			
			public const int account_total_text_include_vat = 2131296547;
			
			public const int account_total_text_title = 2131296545;
			
			public const int account_total_text_total = 2131296546;
			
			public const int app_button_proceed_to_login = 2131296344;
			
			public const int app_image_back_arrow = 2131296342;
			
			public const int app_image_search = 2131296343;
			
			public const int app_name = 2131296337;
			
			public const int appbar_scrolling_view_behavior = 2131296328;
			
			public const int bottom_sheet_behavior = 2131296329;
			
			public const int character_counter_pattern = 2131296330;
			
			public const int common_google_play_services_enable_button = 2131296257;
			
			public const int common_google_play_services_enable_text = 2131296258;
			
			public const int common_google_play_services_enable_title = 2131296259;
			
			public const int common_google_play_services_install_button = 2131296260;
			
			public const int common_google_play_services_install_text = 2131296261;
			
			public const int common_google_play_services_install_title = 2131296262;
			
			public const int common_google_play_services_notification_ticker = 2131296263;
			
			public const int common_google_play_services_unknown_issue = 2131296256;
			
			public const int common_google_play_services_unsupported_text = 2131296264;
			
			public const int common_google_play_services_update_button = 2131296265;
			
			public const int common_google_play_services_update_text = 2131296266;
			
			public const int common_google_play_services_update_title = 2131296267;
			
			public const int common_google_play_services_updating_text = 2131296268;
			
			public const int common_google_play_services_wear_update_text = 2131296269;
			
			public const int common_open_on_phone = 2131296270;
			
			public const int common_signin_button_text = 2131296271;
			
			public const int common_signin_button_text_long = 2131296272;
			
			public const int dashboard_bill_button_details = 2131296814;
			
			public const int dashboard_bill_text_due = 2131296815;
			
			public const int dashboard_bill_title = 2131296813;
			
			public const int dashboard_label_hint_primary_product = 2131296810;
			
			public const int dashboard_log_an_issue_button_log_issue = 2131296812;
			
			public const int dashboard_log_an_issue_description = 2131296811;
			
			public const int dashboard_login_button_login = 2131296819;
			
			public const int dashboard_menu_button_refresh = 2131296818;
			
			public const int dashboard_product_button_topup = 2131296816;
			
			public const int dashboard_shop_button_shop = 2131296817;
			
			public const int default_chart_donut_unit = 2131296960;
			
			public const int default_edit_text_validation_input_type = 2131296961;
			
			public const int deregister_button_deregister = 2131296946;
			
			public const int deregister_text_copy_line_1 = 2131296941;
			
			public const int deregister_text_copy_line_2 = 2131296942;
			
			public const int deregister_text_copy_line_3 = 2131296943;
			
			public const int deregister_text_copy_line_4 = 2131296944;
			
			public const int deregister_text_side_panel = 2131296945;
			
			public const int deregister_text_title = 2131296940;
			
			public const int dispute_bill_button_dispute = 2131296922;
			
			public const int dispute_bill_input_hint_comments = 2131296923;
			
			public const int dispute_bill_input_hint_contact_amount = 2131296926;
			
			public const int dispute_bill_input_hint_contact_invoice_number = 2131296928;
			
			public const int dispute_bill_input_hint_contact_nature_of_dispute = 2131296927;
			
			public const int dispute_bill_input_hint_contact_number = 2131296925;
			
			public const int dispute_bill_input_hint_contact_service_number = 2131296929;
			
			public const int dispute_bill_input_hint_email = 2131296924;
			
			public const int dispute_bill_input_label_rand = 2131296930;
			
			public const int dispute_bill_left_panel = 2131296931;
			
			public const int dispute_bill_logged_button_close = 2131296934;
			
			public const int dispute_bill_logged_button_track = 2131296935;
			
			public const int dispute_bill_logged_text_case_ref = 2131296933;
			
			public const int dispute_bill_logged_text_description = 2131296936;
			
			public const int dispute_bill_logged_text_title = 2131296932;
			
			public const int dispute_bill_text_description = 2131296921;
			
			public const int dispute_bill_text_title = 2131296920;
			
			public const int fab_scroll_shrink_grow_autohide_behavior = 2131296340;
			
			public const int fab_scroll_translation_autohide_behavior = 2131296341;
			
			public const int forget_credentials_id_number_hint = 2131296384;
			
			public const int forget_credentials_title = 2131296383;
			
			public const int forgot_credentials_button_send = 2131296385;
			
			public const int forgot_credentials_description = 2131296386;
			
			public const int forgot_credentials_id_label = 2131296387;
			
			public const int forgot_credentials_sent_button_continue = 2131296389;
			
			public const int forgot_credentials_sent_title = 2131296388;
			
			public const int forgot_password_button_send = 2131296394;
			
			public const int forgot_password_description = 2131296392;
			
			public const int forgot_password_input_hint_email = 2131296393;
			
			public const int forgot_password_left_panel = 2131296399;
			
			public const int forgot_password_otp_button_cancel = 2131296398;
			
			public const int forgot_password_otp_button_continue = 2131296396;
			
			public const int forgot_password_otp_button_resend = 2131296397;
			
			public const int forgot_password_otp_description = 2131296400;
			
			public const int forgot_password_otp_input_hint_otp = 2131296395;
			
			public const int forgot_password_otp_left_panel = 2131296403;
			
			public const int forgot_password_otp_text_warning = 2131296401;
			
			public const int forgot_password_otp_title = 2131296402;
			
			public const int forgot_password_reset_button_cancel = 2131296409;
			
			public const int forgot_password_reset_button_set_password = 2131296408;
			
			public const int forgot_password_reset_done_button_back_login = 2131296412;
			
			public const int forgot_password_reset_done_description = 2131296414;
			
			public const int forgot_password_reset_done_left_panel = 2131296411;
			
			public const int forgot_password_reset_done_title = 2131296413;
			
			public const int forgot_password_reset_input_hint_confirm_password = 2131296407;
			
			public const int forgot_password_reset_input_hint_new_password = 2131296406;
			
			public const int forgot_password_reset_left_panel = 2131296404;
			
			public const int forgot_password_reset_text_choose_password = 2131296410;
			
			public const int forgot_password_reset_title = 2131296405;
			
			public const int forgot_password_title = 2131296391;
			
			public const int forgotten_credentials_left_panel = 2131296390;
			
			public const int get_help_input_hint_search = 2131296822;
			
			public const int get_help_landing_text_description = 2131296824;
			
			public const int get_help_landing_text_title = 2131296823;
			
			public const int get_help_menu_text = 2131296836;
			
			public const int get_help_menu_text_ask_community = 2131296828;
			
			public const int get_help_menu_text_chat_to_agent = 2131296831;
			
			public const int get_help_menu_text_check_coverage = 2131296829;
			
			public const int get_help_menu_text_dashboard_tutorial = 2131296835;
			
			public const int get_help_menu_text_find_store = 2131296830;
			
			public const int get_help_menu_text_how_to_use_the_app = 2131296825;
			
			public const int get_help_menu_text_log_an_issue = 2131296826;
			
			public const int get_help_menu_text_talk_to_us = 2131296832;
			
			public const int get_help_menu_text_track_issue = 2131296827;
			
			public const int global_nav_accounts = 2131296367;
			
			public const int global_nav_dashboard = 2131296365;
			
			public const int global_nav_drawer_close = 2131296372;
			
			public const int global_nav_drawer_open = 2131296371;
			
			public const int global_nav_gethelp = 2131296368;
			
			public const int global_nav_products = 2131296366;
			
			public const int global_nav_shop = 2131296370;
			
			public const int global_nav_track = 2131296369;
			
			public const int inbox_message_button_archive = 2131296948;
			
			public const int inbox_message_button_close = 2131296947;
			
			public const int library_name = 2131296336;
			
			public const int link_account_left_panel = 2131296456;
			
			public const int link_account_step1_button_cancel = 2131296462;
			
			public const int link_account_step1_button_continue = 2131296459;
			
			public const int link_account_step1_left_panel = 2131296463;
			
			public const int link_account_step1_text_description_first = 2131296460;
			
			public const int link_account_step1_text_description_second = 2131296461;
			
			public const int link_account_step1_text_stepper = 2131296458;
			
			public const int link_account_step1_title = 2131296457;
			
			public const int link_account_step2_business_input_hint_business_reg_number = 2131296473;
			
			public const int link_account_step2_business_input_hint_friendly_name = 2131296474;
			
			public const int link_account_step2_business_input_hint_id_number = 2131296472;
			
			public const int link_account_step2_business_input_hint_landline_number = 2131296475;
			
			public const int link_account_step2_business_input_hint_prirodex_acoount = 2131296476;
			
			public const int link_account_step2_business_label_id_type = 2131296477;
			
			public const int link_account_step2_button_continue = 2131296488;
			
			public const int link_account_step2_fixed_line_input_hint_friendly_name = 2131296479;
			
			public const int link_account_step2_fixed_line_input_hint_id_number = 2131296478;
			
			public const int link_account_step2_fixed_line_input_hint_landline_number = 2131296480;
			
			public const int link_account_step2_fixed_line_input_hint_prirodex_acoount = 2131296481;
			
			public const int link_account_step2_fixed_line_input_mobile_hint_friendly_name = 2131296484;
			
			public const int link_account_step2_fixed_line_input_mobile_hint_id_number = 2131296483;
			
			public const int link_account_step2_fixed_line_input_mobile_hint_mobile_number = 2131296485;
			
			public const int link_account_step2_fixed_line_input_mobile_hint_prirodex_acoount = 2131296486;
			
			public const int link_account_step2_fixed_line_label_id_type = 2131296482;
			
			public const int link_account_step2_fixed_line_mobile_label_id_type = 2131296487;
			
			public const int link_account_step2_label_account_type = 2131296467;
			
			public const int link_account_step2_left_panel = 2131296466;
			
			public const int link_account_step2_link_terms_and_conditions = 2131296489;
			
			public const int link_account_step2_mobile_input_hint_friendly_name = 2131296471;
			
			public const int link_account_step2_mobile_input_hint_id_number = 2131296470;
			
			public const int link_account_step2_mobile_input_hint_phone_number = 2131296468;
			
			public const int link_account_step2_mobile_label_id_type = 2131296469;
			
			public const int link_account_step2_text_stepper = 2131296465;
			
			public const int link_account_step2_title = 2131296464;
			
			public const int link_account_step3_button_continue = 2131296496;
			
			public const int link_account_step3_button_resend_otp = 2131296495;
			
			public const int link_account_step3_input_hint_enter_otp = 2131296492;
			
			public const int link_account_step3_left_panel = 2131296494;
			
			public const int link_account_step3_text_stepper = 2131296491;
			
			public const int link_account_step3_text_title = 2131296493;
			
			public const int link_account_step3_title = 2131296490;
			
			public const int link_account_step4_button_confirm = 2131296499;
			
			public const int link_account_step4_left_panel = 2131296506;
			
			public const int link_account_step4_text_contact_us = 2131296501;
			
			public const int link_account_step4_text_found_products = 2131296504;
			
			public const int link_account_step4_text_missing_account = 2131296502;
			
			public const int link_account_step4_text_not_my_account = 2131296507;
			
			public const int link_account_step4_text_show_more = 2131296503;
			
			public const int link_account_step4_text_stepper = 2131296498;
			
			public const int link_account_step4_text_terms_and_conditions = 2131296500;
			
			public const int link_account_step4_text_validate_accounts = 2131296505;
			
			public const int link_account_step4_title = 2131296497;
			
			public const int link_account_title = 2131296455;
			
			public const int log_a_fault_title_tablet = 2131296848;
			
			public const int log_an_issue_existing_issues_title = 2131296840;
			
			public const int log_an_issue_landing_description = 2131296838;
			
			public const int log_an_issue_landing_input_hint_number = 2131296839;
			
			public const int log_an_issue_landing_title = 2131296837;
			
			public const int log_an_issue_log_issue_description = 2131296842;
			
			public const int log_an_issue_log_issue_title = 2131296841;
			
			public const int log_an_issue_test_summary_description = 2131296847;
			
			public const int log_an_issue_test_summary_title = 2131296846;
			
			public const int log_an_issue_tests_description = 2131296844;
			
			public const int log_an_issue_tests_executing = 2131296845;
			
			public const int log_an_issue_tests_title = 2131296843;
			
			public const int login_button_login = 2131296345;
			
			public const int login_button_register = 2131296347;
			
			public const int login_input_hint_password = 2131296352;
			
			public const int login_input_hint_username = 2131296351;
			
			public const int login_label_forgot_password = 2131296348;
			
			public const int login_label_forgot_username = 2131296349;
			
			public const int login_label_text_agent = 2131296360;
			
			public const int login_label_text_bullets = 2131296354;
			
			public const int login_label_text_community = 2131296358;
			
			public const int login_label_text_coverage = 2131296359;
			
			public const int login_label_text_description = 2131296353;
			
			public const int login_label_text_quicklinks = 2131296355;
			
			public const int login_label_text_stores = 2131296357;
			
			public const int login_label_text_wifi = 2131296356;
			
			public const int login_label_title = 2131296350;
			
			public const int login_page_title = 2131296346;
			
			public const int modal_avatar_button_cancel = 2131296937;
			
			public const int modal_avatar_button_yes = 2131296938;
			
			public const int modal_generic_button_close = 2131296939;
			
			public const int mr_button_content_description = 2131296274;
			
			public const int mr_cast_button_connected = 2131296275;
			
			public const int mr_cast_button_connecting = 2131296276;
			
			public const int mr_cast_button_disconnected = 2131296277;
			
			public const int mr_chooser_searching = 2131296278;
			
			public const int mr_chooser_title = 2131296279;
			
			public const int mr_controller_album_art = 2131296280;
			
			public const int mr_controller_casting_screen = 2131296281;
			
			public const int mr_controller_close_description = 2131296282;
			
			public const int mr_controller_collapse_group = 2131296283;
			
			public const int mr_controller_disconnect = 2131296284;
			
			public const int mr_controller_expand_group = 2131296285;
			
			public const int mr_controller_no_info_available = 2131296286;
			
			public const int mr_controller_no_media_selected = 2131296287;
			
			public const int mr_controller_pause = 2131296288;
			
			public const int mr_controller_play = 2131296289;
			
			public const int mr_controller_stop = 2131296294;
			
			public const int mr_controller_stop_casting = 2131296290;
			
			public const int mr_controller_volume_slider = 2131296291;
			
			public const int mr_system_route_name = 2131296292;
			
			public const int mr_user_route_category_name = 2131296293;
			
			public const int mybill_eft_payment_label = 2131296950;
			
			public const int mybill_etf_beneficiarylabel = 2131296949;
			
			public const int password_toggle_content_description = 2131296331;
			
			public const int password_validation_rule_1_required = 2131296451;
			
			public const int password_validation_rule_2_capital = 2131296452;
			
			public const int password_validation_rule_3_number = 2131296453;
			
			public const int password_validation_rule_4_length = 2131296454;
			
			public const int password_validation_title = 2131296450;
			
			public const int path_password_eye = 2131296332;
			
			public const int path_password_eye_mask_strike_through = 2131296333;
			
			public const int path_password_eye_mask_visible = 2131296334;
			
			public const int path_password_strike_through = 2131296335;
			
			public const int personal_dashboard_chart_text_history = 2131296865;
			
			public const int personal_dashboard_chart_text_usage = 2131296864;
			
			public const int personal_dashboard_data_button_buy_data = 2131296866;
			
			public const int personal_dashboard_menu_text_manage = 2131296862;
			
			public const int personal_dashboard_menu_text_subscription = 2131296861;
			
			public const int personal_dashboard_menu_text_top_up = 2131296860;
			
			public const int personal_dashboard_sms_button_buy_airtime = 2131296867;
			
			public const int personal_dashboard_text_error_message = 2131296863;
			
			public const int personal_dashboard_voice_button_buy_top_up = 2131296868;
			
			public const int personal_dashboard_wifi_button_buy_data = 2131296869;
			
			public const int personal_dashboard_wifi_button_find_hotspot = 2131296870;
			
			public const int product_command_centre_button_manage = 2131296801;
			
			public const int product_command_centre_button_subscription = 2131296800;
			
			public const int product_command_centre_button_top_up = 2131296799;
			
			public const int product_command_centre_button_try_again = 2131296798;
			
			public const int product_command_centre_text_no_items = 2131296802;
			
			public const int product_landing_button_add_product = 2131296605;
			
			public const int product_landing_button_shopping = 2131296607;
			
			public const int product_landing_text_shopping_description = 2131296608;
			
			public const int product_landing_text_title = 2131296606;
			
			public const int product_manage_airtime_transfer_otp_button_continue = 2131296691;
			
			public const int product_manage_airtime_transfer_otp_input_hint_otp = 2131296693;
			
			public const int product_manage_airtime_transfer_otp_text_description = 2131296689;
			
			public const int product_manage_airtime_transfer_otp_text_note = 2131296687;
			
			public const int product_manage_airtime_transfer_otp_title = 2131296695;
			
			public const int product_manage_blacklist_device_button_request_blacklist = 2131296718;
			
			public const int product_manage_blacklist_device_input_hint_additional_info = 2131296715;
			
			public const int product_manage_blacklist_device_input_hint_contact_number = 2131296717;
			
			public const int product_manage_blacklist_device_input_hint_email_address = 2131296716;
			
			public const int product_manage_blacklist_device_input_hint_imei_number = 2131296713;
			
			public const int product_manage_blacklist_device_input_hint_reason_for = 2131296714;
			
			public const int product_manage_blacklist_device_text_blacklist_device = 2131296710;
			
			public const int product_manage_blacklist_device_text_blacklist_sim = 2131296709;
			
			public const int product_manage_blacklist_device_text_description = 2131296708;
			
			public const int product_manage_blacklist_device_text_question = 2131296711;
			
			public const int product_manage_blacklist_device_text_request = 2131296712;
			
			public const int product_manage_blacklist_device_text_title = 2131296707;
			
			public const int product_manage_data_transfer_otp_button_continue = 2131296692;
			
			public const int product_manage_data_transfer_otp_input_hint_otp = 2131296694;
			
			public const int product_manage_data_transfer_otp_text_description = 2131296690;
			
			public const int product_manage_data_transfer_otp_text_note = 2131296688;
			
			public const int product_manage_data_transfer_otp_title = 2131296696;
			
			public const int product_manage_international_roaming_button_more_info = 2131296619;
			
			public const int product_manage_international_roaming_text_description = 2131296616;
			
			public const int product_manage_international_roaming_text_status = 2131296618;
			
			public const int product_manage_international_roaming_text_title = 2131296617;
			
			public const int product_manage_log_issue_contact_button_back = 2131296620;
			
			public const int product_manage_log_issue_contact_button_continue = 2131296621;
			
			public const int product_manage_log_issue_existing_button_back = 2131296622;
			
			public const int product_manage_log_issue_existing_button_continue = 2131296623;
			
			public const int product_manage_log_issue_landing_button_continue = 2131296624;
			
			public const int product_manage_log_issue_landing_comcent_button_continue = 2131296625;
			
			public const int product_manage_log_issue_tests_button_back = 2131296626;
			
			public const int product_manage_log_issue_tests_button_continue = 2131296627;
			
			public const int product_manage_log_issue_tests_button_initiate = 2131296628;
			
			public const int product_manage_log_issue_tests_button_skip = 2131296629;
			
			public const int product_manage_move_line_1_stepper = 2131296630;
			
			public const int product_manage_move_line_2_button_back = 2131296632;
			
			public const int product_manage_move_line_2_button_proceed_with_move = 2131296633;
			
			public const int product_manage_move_line_2_stepper = 2131296631;
			
			public const int product_manage_move_line_3_stepper = 2131296634;
			
			public const int product_manage_move_line_4_button_close = 2131296635;
			
			public const int product_manage_move_line_4_button_ok = 2131296636;
			
			public const int product_manage_move_line_5_button_back = 2131296637;
			
			public const int product_manage_move_line_5_button_track = 2131296638;
			
			public const int product_manage_multi_sim_button_save = 2131296719;
			
			public const int product_manage_multi_sim_input_label_primary_sim = 2131296720;
			
			public const int product_manage_oob_button = 2131296808;
			
			public const int product_manage_oob_no_redirect = 2131296807;
			
			public const int product_manage_oob_redirect = 2131296806;
			
			public const int product_manage_oob_success_text_message = 2131296809;
			
			public const int product_manage_set_spend_limit_button_set_limit = 2131296643;
			
			public const int product_manage_set_spend_limit_confirm_button_cancel = 2131296651;
			
			public const int product_manage_set_spend_limit_confirm_button_yes = 2131296652;
			
			public const int product_manage_set_spend_limit_confirm_text_note = 2131296655;
			
			public const int product_manage_set_spend_limit_confirm_text_question = 2131296654;
			
			public const int product_manage_set_spend_limit_confirm_text_title = 2131296653;
			
			public const int product_manage_set_spend_limit_description = 2131296639;
			
			public const int product_manage_set_spend_limit_dropdown_hint_change = 2131296644;
			
			public const int product_manage_set_spend_limit_success_button_close = 2131296656;
			
			public const int product_manage_set_spend_limit_success_text_message = 2131296657;
			
			public const int product_manage_set_spend_limit_success_text_title = 2131296658;
			
			public const int product_manage_set_spend_limit_text_additional_spend = 2131296647;
			
			public const int product_manage_set_spend_limit_text_current_label = 2131296641;
			
			public const int product_manage_set_spend_limit_text_current_limit = 2131296646;
			
			public const int product_manage_set_spend_limit_text_link = 2131296642;
			
			public const int product_manage_set_spend_limit_text_permanent_spend = 2131296648;
			
			public const int product_manage_set_spend_limit_text_set_limit_month = 2131296649;
			
			public const int product_manage_set_spend_limit_text_set_limit_permanent = 2131296650;
			
			public const int product_manage_set_spend_limit_text_used_limit = 2131296645;
			
			public const int product_manage_set_spend_limit_title = 2131296640;
			
			public const int product_manage_transfer_airtime_button_transfer_airtime = 2131296677;
			
			public const int product_manage_transfer_airtime_dropdown_hint_amount = 2131296684;
			
			public const int product_manage_transfer_airtime_failure_button_close = 2131296669;
			
			public const int product_manage_transfer_airtime_failure_button_retry = 2131296671;
			
			public const int product_manage_transfer_airtime_failure_text_reason = 2131296673;
			
			public const int product_manage_transfer_airtime_failure_text_title = 2131296675;
			
			public const int product_manage_transfer_airtime_input_hint_mobile_number = 2131296665;
			
			public const int product_manage_transfer_airtime_success_button_close = 2131296682;
			
			public const int product_manage_transfer_airtime_success_button_transfer_more = 2131296680;
			
			public const int product_manage_transfer_airtime_text_description = 2131296663;
			
			public const int product_manage_transfer_airtime_text_terms_and_conditions = 2131296667;
			
			public const int product_manage_transfer_airtime_text_title = 2131296659;
			
			public const int product_manage_transfer_data_button_continue = 2131296679;
			
			public const int product_manage_transfer_data_button_transfer_data = 2131296678;
			
			public const int product_manage_transfer_data_dropdown_hint_amount = 2131296662;
			
			public const int product_manage_transfer_data_dropdown_hint_bundles = 2131296685;
			
			public const int product_manage_transfer_data_dropdown_hint_denominations = 2131296686;
			
			public const int product_manage_transfer_data_dropdown_hint_options = 2131296661;
			
			public const int product_manage_transfer_data_failure_button_close = 2131296670;
			
			public const int product_manage_transfer_data_failure_button_retry = 2131296672;
			
			public const int product_manage_transfer_data_failure_text_reason = 2131296674;
			
			public const int product_manage_transfer_data_failure_text_title = 2131296676;
			
			public const int product_manage_transfer_data_input_hint_mobile_number = 2131296666;
			
			public const int product_manage_transfer_data_success_button_close = 2131296683;
			
			public const int product_manage_transfer_data_success_button_transfer_more = 2131296681;
			
			public const int product_manage_transfer_data_text_description = 2131296664;
			
			public const int product_manage_transfer_data_text_terms_and_conditions = 2131296668;
			
			public const int product_manage_transfer_data_text_title = 2131296660;
			
			public const int product_manage_view_OOB_status = 2131296804;
			
			public const int product_manage_view_OOB_title = 2131296803;
			
			public const int product_manage_view__OOB_description = 2131296805;
			
			public const int product_manage_view_puk_1_button_show_puk = 2131296697;
			
			public const int product_manage_view_puk_1_input_hint_password = 2131296698;
			
			public const int product_manage_view_puk_1_stepper = 2131296702;
			
			public const int product_manage_view_puk_1_text_description = 2131296700;
			
			public const int product_manage_view_puk_1_text_subheader = 2131296699;
			
			public const int product_manage_view_puk_1_text_title = 2131296701;
			
			public const int product_manage_view_puk_2_stepper = 2131296703;
			
			public const int product_manage_view_puk_2_text_description = 2131296705;
			
			public const int product_manage_view_puk_2_text_subheader = 2131296706;
			
			public const int product_manage_view_puk_2_text_title = 2131296704;
			
			public const int product_menu_button_refresh = 2131296604;
			
			public const int product_move_line_step1_button_check_coverage = 2131296609;
			
			public const int product_move_line_step1_input_hint_new_address = 2131296610;
			
			public const int product_move_line_step1_text_description = 2131296611;
			
			public const int product_move_line_step1_text_requirement = 2131296612;
			
			public const int product_move_line_step3_button_back = 2131296614;
			
			public const int product_move_line_step3_button_continue = 2131296613;
			
			public const int product_move_line_step3_link_terms_and_conditions = 2131296615;
			
			public const int product_subscription_device_details_button_support = 2131296729;
			
			public const int product_subscription_device_details_text_imei = 2131296731;
			
			public const int product_subscription_device_details_text_title = 2131296730;
			
			public const int product_subscription_upgrade_step_1_input_hint_contact = 2131296721;
			
			public const int product_subscription_upgrade_step_1_input_hint_email = 2131296722;
			
			public const int product_subscription_upgrade_step_1_text_months = 2131296725;
			
			public const int product_subscription_upgrade_step_1_text_title = 2131296724;
			
			public const int product_subscription_upgrade_step_1_text_would_you_like_to_upgrade = 2131296723;
			
			public const int product_subscription_upgrade_step_2_button_close = 2131296727;
			
			public const int product_subscription_upgrade_step_2_button_track = 2131296728;
			
			public const int product_subscription_upgrade_step_2_text_title = 2131296726;
			
			public const int product_top_up_advance_button_history = 2131296751;
			
			public const int product_top_up_advance_button_history_view = 2131296753;
			
			public const int product_top_up_advance_button_next = 2131296749;
			
			public const int product_top_up_advance_history_button_back = 2131296750;
			
			public const int product_top_up_advance_history_button_view = 2131296748;
			
			public const int product_top_up_advance_history_title = 2131296752;
			
			public const int product_top_up_advance_history_title1 = 2131296508;
			
			public const int product_top_up_advance_input_bundle_hint_mobile = 2131296745;
			
			public const int product_top_up_advance_input_bundle_hint_mobile1 = 2131296509;
			
			public const int product_top_up_advance_input_hint_date_from = 2131296756;
			
			public const int product_top_up_advance_input_hint_date_until = 2131296757;
			
			public const int product_top_up_advance_input_hint_mobile = 2131296746;
			
			public const int product_top_up_advance_success_text_message = 2131296755;
			
			public const int product_top_up_advance_success_text_title = 2131296754;
			
			public const int product_top_up_advance_terms_and_conditions = 2131296747;
			
			public const int product_top_up_advance_text_description = 2131296744;
			
			public const int product_top_up_advance_title = 2131296740;
			
			public const int product_top_up_advance_title_airtime = 2131296741;
			
			public const int product_top_up_advance_title_data = 2131296742;
			
			public const int product_top_up_advance_title_freeme = 2131296743;
			
			public const int product_top_up_confirm_button_change = 2131296761;
			
			public const int product_top_up_confirm_button_continue = 2131296762;
			
			public const int product_top_up_confirm_text_bundle_proceed = 2131296760;
			
			public const int product_top_up_confirm_text_title = 2131296759;
			
			public const int product_top_up_data_button_next = 2131296763;
			
			public const int product_top_up_data_input_label_bundle = 2131296765;
			
			public const int product_top_up_data_input_label_bundle_type = 2131296764;
			
			public const int product_top_up_data_input_label_payment_method = 2131296766;
			
			public const int product_top_up_fixed_line_button_next = 2131296769;
			
			public const int product_top_up_fixed_line_input_label_bundle = 2131296768;
			
			public const int product_top_up_fixed_line_input_label_bundle_type = 2131296767;
			
			public const int product_top_up_get_airtime_button_next = 2131296793;
			
			public const int product_top_up_get_airtime_input_hint_amount = 2131296796;
			
			public const int product_top_up_get_airtime_text_description = 2131296794;
			
			public const int product_top_up_get_airtime_text_rand_symbol = 2131296795;
			
			public const int product_top_up_get_airtime_text_warning = 2131296797;
			
			public const int product_top_up_lit_button_next = 2131296779;
			
			public const int product_top_up_lit_input_label_bundle = 2131296777;
			
			public const int product_top_up_lit_input_label_bundle_type = 2131296776;
			
			public const int product_top_up_lit_input_label_payment_method = 2131296778;
			
			public const int product_top_up_lit_text_description = 2131296775;
			
			public const int product_top_up_minute_button_next = 2131296774;
			
			public const int product_top_up_minute_input_label_bundle = 2131296772;
			
			public const int product_top_up_minute_input_label_bundle_type = 2131296771;
			
			public const int product_top_up_minute_input_label_payment_method = 2131296773;
			
			public const int product_top_up_minute_text_description = 2131296770;
			
			public const int product_top_up_onthego_button_next = 2131296784;
			
			public const int product_top_up_onthego_input_label_bundle = 2131296782;
			
			public const int product_top_up_onthego_input_label_bundle_type = 2131296781;
			
			public const int product_top_up_onthego_input_label_payment_method = 2131296783;
			
			public const int product_top_up_onthego_text_description = 2131296780;
			
			public const int product_top_up_redeem_voucher_button_redeem = 2131296737;
			
			public const int product_top_up_redeem_voucher_input_hint_mobile = 2131296734;
			
			public const int product_top_up_redeem_voucher_input_hint_voucher = 2131296735;
			
			public const int product_top_up_redeem_voucher_success_button_close = 2131296739;
			
			public const int product_top_up_redeem_voucher_success_title = 2131296738;
			
			public const int product_top_up_redeem_voucher_text_description = 2131296733;
			
			public const int product_top_up_redeem_voucher_text_warning = 2131296736;
			
			public const int product_top_up_redeem_voucher_title = 2131296732;
			
			public const int product_top_up_sms_mms_button_next = 2131296788;
			
			public const int product_top_up_sms_mms_input_label_bundle = 2131296786;
			
			public const int product_top_up_sms_mms_input_label_payment_method = 2131296787;
			
			public const int product_top_up_sms_mms_text_description = 2131296785;
			
			public const int product_top_up_success_button_close = 2131296758;
			
			public const int product_top_up_wifi_button_find_hotspot = 2131296791;
			
			public const int product_top_up_wifi_button_next = 2131296790;
			
			public const int product_top_up_wifi_button_redeem_a_voucher = 2131296792;
			
			public const int product_top_up_wifi_text_description = 2131296789;
			
			public const int profile_change_password_button_update_password = 2131296859;
			
			public const int profile_change_password_input_hint_confirm_password = 2131296858;
			
			public const int profile_change_password_input_hint_current_password = 2131296856;
			
			public const int profile_change_password_input_hint_password = 2131296857;
			
			public const int profile_change_password_text_title = 2131296855;
			
			public const int profile_details_text_change = 2131296854;
			
			public const int profile_details_text_description = 2131296853;
			
			public const int profile_details_text_subheader = 2131296852;
			
			public const int profile_details_text_title = 2131296851;
			
			public const int profile_menu_text_change_password = 2131296850;
			
			public const int profile_menu_text_my_profile = 2131296849;
			
			public const int reg_left_panel = 2131296415;
			
			public const int reg_step1_button_cancel = 2131296423;
			
			public const int reg_step1_button_continue = 2131296422;
			
			public const int reg_step1_checkbox_text_offers = 2131296420;
			
			public const int reg_step1_input_hint_confirm_email_address = 2131296425;
			
			public const int reg_step1_input_hint_confirm_password = 2131296431;
			
			public const int reg_step1_input_hint_email_address = 2131296424;
			
			public const int reg_step1_input_hint_id_number = 2131296429;
			
			public const int reg_step1_input_hint_id_type = 2131296428;
			
			public const int reg_step1_input_hint_name = 2131296426;
			
			public const int reg_step1_input_hint_password = 2131296430;
			
			public const int reg_step1_input_hint_phone_number = 2131296432;
			
			public const int reg_step1_input_hint_surname = 2131296427;
			
			public const int reg_step1_left_panel = 2131296419;
			
			public const int reg_step1_link_terms_conditions = 2131296421;
			
			public const int reg_step1_subheader_personal_details = 2131296433;
			
			public const int reg_step1_text_stepper = 2131296418;
			
			public const int reg_step1_title = 2131296417;
			
			public const int reg_step2_button_cancel = 2131296439;
			
			public const int reg_step2_button_resend = 2131296438;
			
			public const int reg_step2_button_submit = 2131296437;
			
			public const int reg_step2_input_hint_enter_otp = 2131296440;
			
			public const int reg_step2_left_panel = 2131296441;
			
			public const int reg_step2_subheader = 2131296435;
			
			public const int reg_step2_text_stepper = 2131296436;
			
			public const int reg_step2_title = 2131296434;
			
			public const int reg_step3_button_set_profile_picture = 2131296447;
			
			public const int reg_step3_button_skip_this_step = 2131296448;
			
			public const int reg_step3_left_panel = 2131296446;
			
			public const int reg_step3_text_change_picture = 2131296444;
			
			public const int reg_step3_text_description = 2131296445;
			
			public const int reg_step3_text_reason = 2131296449;
			
			public const int reg_step3_text_stepper = 2131296443;
			
			public const int reg_step3_title = 2131296442;
			
			public const int reg_title = 2131296416;
			
			public const int search_menu_title = 2131296314;
			
			public const int slide_out_menu_change_password = 2131296379;
			
			public const int slide_out_menu_log_a_fault = 2131296378;
			
			public const int slide_out_menu_logout = 2131296380;
			
			public const int slide_out_menu_talk_to_us = 2131296381;
			
			public const int slide_out_menu_top_up_title = 2131296382;
			
			public const int slide_out_menu_track = 2131296377;
			
			public const int sms_balance_body_txt = 2131296957;
			
			public const int sms_balance_number = 2131296951;
			
			public const int sms_balance_title = 2131296952;
			
			public const int sms_fault_body_txt = 2131296956;
			
			public const int sms_fault_disclaimer = 2131296953;
			
			public const int sms_fault_number = 2131296954;
			
			public const int sms_fault_title = 2131296955;
			
			public const int status_bar_notification_info_overflow = 2131296315;
			
			public const int tack_menu_button_refresh = 2131296873;
			
			public const int tack_menu_button_search = 2131296874;
			
			public const int title_activity_webview = 2131296273;
			
			public const int track_appointment_cancel_button_no_back = 2131296910;
			
			public const int track_appointment_cancel_button_yes = 2131296911;
			
			public const int track_appointment_cancel_text_title = 2131296909;
			
			public const int track_appointment_details_button_cancel_appointment = 2131296907;
			
			public const int track_appointment_details_button_reschedule = 2131296908;
			
			public const int track_appointment_left_panel = 2131296893;
			
			public const int track_appointment_reschedule_button_cancel = 2131296899;
			
			public const int track_appointment_reschedule_button_change = 2131296900;
			
			public const int track_appointment_reschedule_button_log_an_issue = 2131296895;
			
			public const int track_appointment_reschedule_left_panel = 2131296894;
			
			public const int track_appointment_reschedule_success_button_close = 2131296903;
			
			public const int track_appointment_reschedule_success_text_description = 2131296901;
			
			public const int track_appointment_reschedule_success_text_title = 2131296902;
			
			public const int track_appointment_reschedule_text_date = 2131296897;
			
			public const int track_appointment_reschedule_text_time = 2131296898;
			
			public const int track_appointment_reschedule_text_title = 2131296896;
			
			public const int track_item_details_appointment_reschedule_button_cancel = 2131296904;
			
			public const int track_item_details_appointment_reschedule_button_query = 2131296905;
			
			public const int track_item_details_appointment_reschedule_text_cannot_query = 2131296906;
			
			public const int track_item_details_button_cancel = 2131296917;
			
			public const int track_item_details_button_query = 2131296918;
			
			public const int track_item_details_text_cannot_query = 2131296919;
			
			public const int track_item_query_button_log_an_issue = 2131296914;
			
			public const int track_item_query_button_log_query = 2131296913;
			
			public const int track_item_query_left_panel = 2131296912;
			
			public const int track_landing_button_log_an_issue = 2131296890;
			
			public const int track_landing_left_panel = 2131296892;
			
			public const int track_landing_text_title = 2131296891;
			
			public const int track_listing_button_log_issue = 2131296916;
			
			public const int track_listing_left_panel = 2131296915;
			
			public const int track_log_a_query = 2131296958;
			
			public const int track_log_a_query_hint = 2131296959;
			
			public const int track_orders_button_log_an_issue = 2131296888;
			
			public const int track_orders_left_panel = 2131296889;
			
			public const int track_search_button_log_an_issue = 2131296878;
			
			public const int track_search_button_search = 2131296877;
			
			public const int track_search_input_hint_id_number = 2131296880;
			
			public const int track_search_input_hint_reference_number = 2131296879;
			
			public const int track_search_label_id_type = 2131296882;
			
			public const int track_search_no_results_button_back = 2131296884;
			
			public const int track_search_no_results_button_talk_to_us = 2131296885;
			
			public const int track_search_no_results_text_title = 2131296887;
			
			public const int track_search_no_results_text_warning = 2131296886;
			
			public const int track_search_text_description = 2131296881;
			
			public const int track_search_text_dont_see = 2131296883;
			
			public const int track_side_nav_button_log_issue = 2131296875;
			
			public const int track_side_nav_left_panel = 2131296876;
			
			public const int update_required_blurb = 2131296362;
			
			public const int update_required_button = 2131296363;
			
			public const int update_required_continue_button = 2131296364;
			
			public const int update_required_title = 2131296361;
			
			public const int usage_history_chart_log_a_fault_button = 2131296820;
			
			public const int usage_history_chart_topup_button = 2131296821;
			
			public const int wallet_button_top_up = 2131296871;
			
			public const int wallet_button_usage = 2131296872;
			
			public const int welcome_line_one = 2131296374;
			
			public const int welcome_line_three = 2131296376;
			
			public const int welcome_line_two = 2131296375;
			
			public const int welcome_title = 2131296373;
		}
	}
}
#pragma warning restore 1591
