namespace ixvoTra.COM.Outlook2010
{
	/// <summary>
	/// The add-in's form region data and the help file name.
	/// </summary>
	internal static class Constants
	{
		/// <summary>
		/// Form region manifest for filed mail (message class IPM.Note.ixvoTraAddin.Filed): the "filed" icons and
		/// the layout come from the add-in (GetFormRegionIcon, GetFormRegionStorage).
		/// </summary>
		public const string g_strFormRegionManifestString =
			"<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
			"<FormRegion xmlns=\"http://schemas.microsoft.com/office/outlook/12/formregion.xsd\">" +
			"<name>CustomMailFormRegion1</name>" +
			"<title>ixvoTra</title>" +
			"<formRegionType>replace</formRegionType>" +
			"<showInspectorCompose>false</showInspectorCompose>" +
			"<showInspectorRead>true</showInspectorRead>" +
			"<showReadingPane>true</showReadingPane>" +
			"<addin>ixvoTra.COM.Outlook2010.Addin2010</addin>" +
			"<icons>" +
			"<default>addin</default>" +
			"<unread>addin</unread>" +
			"<read>addin</read>" +
			"<replied>addin</replied>" +
			"<forwarded>addin</forwarded>" +
			"<unsent>addin</unsent>" +
			"<submitted>addin</submitted>" +
			"<signed>addin</signed>" +
			"<encrypted>addin</encrypted>" +
			"<window>addin</window>" +
			"</icons>" +
			"</FormRegion>";

		/// <summary>
		/// The region's layout, a form designed in Outlook; none can be made here, so it is empty.
		/// </summary>
		public const string g_strFormRegionOutlookXmlString = "";

		/// <summary>
		/// The user help, in the installation folder.
		/// </summary>
		public const string g_strUserHelpFile = "help.pdf";
	}
}
