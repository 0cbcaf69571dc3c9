// The images of the evaluation dialog's Exit, Buy and Continue buttons. The originals are not
// available: Properties/Resources.resx points all three at a blank 16x16 placeholder image.
namespace ValleTro.Properties
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		internal Resources()
		{
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					resourceMan = new global::System.Resources.ResourceManager("ValleTro.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		// Exit button image
		internal static global::System.Drawing.Bitmap Exit
		{
			get
			{
				return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Exit", resourceCulture);
			}
		}

		// Buy button image
		internal static global::System.Drawing.Bitmap Buy
		{
			get
			{
				return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Buy", resourceCulture);
			}
		}

		// Continue button image
		internal static global::System.Drawing.Bitmap Continue
		{
			get
			{
				return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Continue", resourceCulture);
			}
		}
	}
}
