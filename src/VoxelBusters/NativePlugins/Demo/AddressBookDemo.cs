/*
 * Demo class derived from NPDisabledFeatureDemo, declaring only contact-display fields such as a
 * 150 row height and a 50-contact limit.
 */
using UnityEngine;
using VoxelBusters.Utility;

namespace VoxelBusters.NativePlugins.Demo
{
    public class AddressBookDemo : NPDisabledFeatureDemo
    {
		#region Fields

		private float				m_eachRowHeight         = 150f;
		private float				m_eachColumnWidth;
		private int					m_maxContactsToRender   = 50;
		private AddressBookContact[]m_contactsInfo;
		private Texture[]			m_contactPictures;
		private GUIScrollView		m_contactsScrollView;
		
		#endregion
	}
}
