/*
 * Declares two nested enums: button shapes and visual style choices.
 */
namespace MyXPButton
{
	public class emunType
	{
		//定义button的shape
		public enum BtnShape
			{
				Rectangle,
				Ellipse,
				Standard
			};

		public enum XPStyle{Default,Blue,OliveGreen,Silver,Standard,Flat};	
	
		public emunType()
		{
		}
	}
}
