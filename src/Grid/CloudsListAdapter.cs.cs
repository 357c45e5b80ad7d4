/*
 * Feeds a list of xbs_cloud entries to an Android list view, one CloudView row per cloud. The
 * adapter keeps the caller's list itself, so Count and GetView read it live and changes show after
 * NotifyDataSetChanged. GetItem and GetItemId both return the position; the cloud itself comes
 * from GetItemAtPosition.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;


namespace XBSlink.Android.Grid
{
    public class CloudsListAdapter : BaseAdapter
    {
        Activity context;
        public List<xbs_cloud> items;

        public CloudsListAdapter(Activity context, List<xbs_cloud> elements)
        {
            this.context = context;
            this.items = elements;
        }

        public override int Count
        {
            get { return items.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Reuses convertView as UsersListAdapter does: the cloud's name, its node count and
        /// maximum, and the key icon on a private cloud.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            xbs_cloud item = items[position];
            View view = convertView;
            if (view == null) // no view to re-use, create new
                view = context.LayoutInflater.Inflate(Resource.Layout.CloudView, null);
            view.FindViewById<TextView>(Resource.Id.CloudViewCloudName).Text = item.name;
            // Shows current over maximum nodes: node_count 3 and max_nodes 8 give "3 / 8".
            view.FindViewById<TextView>(Resource.Id.CloudViewCloudDescription).Text = item.node_count + " / " + item.max_nodes;
            // A public cloud gets resource 0 instead of the key, so a recycled row does not keep
            // the key of an earlier private cloud.
            view.FindViewById<ImageView>(Resource.Id.CloudViewImage).SetImageResource(item.is_private ? Resource.Drawable.icon_key : 0);
            return view;
        }

        public xbs_cloud GetItemAtPosition(int position)
        {
            xbs_cloud item = items[position];
            return item;
        }
    }
}
