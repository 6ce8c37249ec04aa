/*
 * Returns a fixed pair of strings as a new array on every read.
 */
namespace DevExpress.UserSkins {
	public class Office2013 {
		public Office2013()
		{
		}
		public string[] SkinInfo1 {
			get {
				return new string[] { "MySkin_Office2013", "myskin_office2013." };
			}
		}
	}
}
