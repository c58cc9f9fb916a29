// Resource.designer.cs — generated from R.java made by aapt (src/Droid/Resources/aapt-resource.sh); do not edit by hand.
namespace CrossApp.Droid
{
    public partial class Resource
    {
        public partial class Drawable
        {
            public const int btn_pause = 0x7f020000;
            public const int btn_play = 0x7f020001;
            public const int menu_facebook = 0x7f020002;
            public const int nav_3 = 0x7f020003;
            public const int volume = 0x7f020004;
        }
        public partial class Id
        {
            public const int btn_back = 0x7f040011;
            public const int btn_glock = 0x7f040015;
            public const int btn_lock = 0x7f040016;
            public const int btn_next = 0x7f04001a;
            public const int btn_play = 0x7f040019;
            public const int btn_prev = 0x7f040018;
            public const int btn_size = 0x7f040014;
            public const int contentad_advertiser = 0x7f040004;
            public const int contentad_body = 0x7f040006;
            public const int contentad_call_to_action = 0x7f040007;
            public const int contentad_headline = 0x7f040003;
            public const int contentad_image = 0x7f040005;
            public const int contentad_logo = 0x7f040002;
            public const int fb_native_ad_body = 0x7f04000a;
            public const int fb_native_ad_call_to_action = 0x7f04000b;
            public const int fb_native_ad_icon = 0x7f040008;
            public const int fb_native_ad_title = 0x7f040009;
            public const int iv_icon = 0x7f04000c;
            public const int large_loading = 0x7f040021;
            public const int mVideoView = 0x7f04000f;
            public const int mediacontroller_progress = 0x7f04001c;
            public const int next_video = 0x7f040017;
            public const int operation_bg = 0x7f04001f;
            public const int operation_footer_text = 0x7f040020;
            public const int operation_full_text = 0x7f040013;
            public const int operation_volume_brightness = 0x7f04001e;
            public const int sliding_tabs = 0x7f040001;
            public const int title = 0x7f040012;
            public const int toolbar = 0x7f040000;
            public const int top_layout = 0x7f040010;
            public const int tv_body = 0x7f04000e;
            public const int tv_loading = 0x7f040022;
            public const int tv_maxlen = 0x7f04001d;
            public const int tv_now = 0x7f04001b;
            public const int tv_title = 0x7f04000d;
        }
        public partial class Layout
        {
            public const int NativeAdmob = 0x7f030000;
            public const int NativeFB = 0x7f030001;
            public const int NativeVpon = 0x7f030002;
            public const int player_layout = 0x7f030003;
        }
    }
}
