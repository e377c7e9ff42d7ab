/*
 * Multiplied-reward panel from bkg_reward_new. ConstructFromXML runs after the base class has
 * built all children and binds them by index: an animation graph, four reward cells, node_group,
 * multiply and claim buttons, an end graph, three add_ cells and ani_group. It also binds
 * transition t0.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.bkg_reward_new
{
    public class com_reward_mul : GComponent
    {
        public GGraph ani_node;
        public com_reward_coin node_coin;
        public com_reward_undo node_undo;
        public com_reward_moveout node_move_out;
        public com_reward_refresh node_refresh;
        public GGroup node_group;
        public GButton btn_mul;
        public GButton btn_claim;
        public GGraph node_end;
        public com_reward_undo add_undo;
        public com_reward_moveout add_move_out;
        public com_reward_refresh add_refresh;
        public GGroup ani_group;
        public Transition t0;
        public const string URL = "ui://xwnagx5bq6oz0";

        public static com_reward_mul CreateInstance()
        {
            return (com_reward_mul)UIPackage.CreateObject("bkg_reward_new", "com_reward_mul");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Indices run from 0 to 13 and skip 8. Reordering children in the editor shifts these
            // indices, and the casts then fail.
            ani_node = (GGraph)GetChildAt(0);
            // The com_reward_* casts depend on bkg_reward_newBinder.BindAll having run first.
            // Otherwise these children are created as plain GComponent objects.
            node_coin = (com_reward_coin)GetChildAt(1);
            node_undo = (com_reward_undo)GetChildAt(2);
            node_move_out = (com_reward_moveout)GetChildAt(3);
            node_refresh = (com_reward_refresh)GetChildAt(4);
            node_group = (GGroup)GetChildAt(5);
            btn_mul = (GButton)GetChildAt(6);
            btn_claim = (GButton)GetChildAt(7);
            node_end = (GGraph)GetChildAt(9);
            add_undo = (com_reward_undo)GetChildAt(10);
            add_move_out = (com_reward_moveout)GetChildAt(11);
            add_refresh = (com_reward_refresh)GetChildAt(12);
            ani_group = (GGroup)GetChildAt(13);
            t0 = GetTransitionAt(0);
        }
    }
}
