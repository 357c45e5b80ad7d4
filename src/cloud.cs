/*
 * Two small list wrappers that keep their entries unique: one holds strings compared by value, the
 * other holds xbs_cloud objects matched by their name field. Add ignores an entry that is already
 * present, and every lookup is a linear scan, so each call costs time proportional to Count.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Graphics.Drawables;
using Android.Locations;
using Android.Widget;
using Android.Text;
using Android.Text.Method; 
using XBSlink;
using XBSlink.Android;

using XBSlink.Android.ChatEngine;

namespace XBSlink.Android {
	///////////////////////////////////////////////////////////////////////////////
	public class xbs_element_collection {
		/// <summary>
		/// The list is public, and adding to it directly bypasses the duplicate check in Add.
		/// </summary>
		public List<string> _elements;

		///////////////////////////////////////////////////////////////////////////////
		public xbs_element_collection () {
			_elements = new List<string>();
		}

		///////////////////////////////////////////////////////////////////////////////
		public int Count { get { return _elements.Count; } }

		///////////////////////////////////////////////////////////////////////////////
		public void Clear () {
			_elements.Clear();
		}

		///////////////////////////////////////////////////////////////////////////////
		public bool IsElement (string element_name)  {
			// String == is ordinal and case-sensitive, e.g. "Lobby" and "lobby" count as different
			// elements.
			foreach (string e in _elements)
				if (e == element_name) return true;
			return false;
		}

		///////////////////////////////////////////////////////////////////////////////
		public void Add (string element_name) {
			if (!IsElement(element_name))
				_elements.Add(element_name);
		}

		///////////////////////////////////////////////////////////////////////////////
		public void Del (string element_name) {
			// Removing a name that is not present does nothing.
			_elements.Remove(element_name);
		}
	}

	///////////////////////////////////////////////////////////////////////////////
	public class xbs_cloud_collection {
		public List<xbs_cloud> _elements;

		///////////////////////////////////////////////////////////////////////////////
		public xbs_cloud_collection () {
			_elements = new List<xbs_cloud>();
		}

		///////////////////////////////////////////////////////////////////////////////
		public int Count { get { return _elements.Count; } }

		///////////////////////////////////////////////////////////////////////////////
		public void Clear () {
			_elements.Clear();
		}

		///////////////////////////////////////////////////////////////////////////////
		public xbs_cloud GetElement (xbs_cloud element)  {
			// Matches by name, not by reference: a different xbs_cloud object with the same name
			// returns the stored instance; a null argument throws on element.name.
			foreach (xbs_cloud e in _elements)
				if (e.name == element.name) return e;
			return null;
		}

		///////////////////////////////////////////////////////////////////////////////
		public bool IsElement (xbs_cloud element) {
			return (GetElement(element) != null);
		}

		///////////////////////////////////////////////////////////////////////////////
		public void Add (xbs_cloud element) {
			// A cloud whose name is already stored is not added even if its other fields differ,
			// and the earlier instance stays.
			if (!IsElement(element))
				_elements.Add(element);
		}

		///////////////////////////////////////////////////////////////////////////////
		public void Del (xbs_cloud element) {
			// Looks up the stored instance by name first, because the caller's object may be a
			// different instance with the same name.
			xbs_cloud cl = GetElement(element);
			if (cl != null)
				_elements.Remove(cl);
		}
	}
}
