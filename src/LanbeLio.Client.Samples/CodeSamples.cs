using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

#region File level Suppressions

// centralized suppressions for sample code
#pragma warning disable 1591

#endregion

namespace LanbeLio.Client.Samples
{
	///<summary>
	///A sample of a documented class.
	///</summary>
	public class CodeDocumentation
	{
		///<summary>
		///This is a ctor for your class, and it takes no arguments.
		///</summary>
		public CodeDocumentation()
		{
			
		}

		///<summary>
		///This is a commonly used ctor for your class.  
		///</summary>
		public CodeDocumentation(string parameter)
		{
			
		}

		///<summary>
		///This is a property for you class, and it contains a string.
		///</summary>
		public string SomeProperty { get; set; }

		///<summary>
		///This method doesn't take any arguments, and doesn't do any work.
		///</summary>
		///<returns>
		///Bazinga
		///</returns>
		public string ThisIsAMethod()
		{
			// Always returns the same fixed text, whatever the object's state.
			return "bazinga";
		}

		///<summary>
		///This method takes an argument.
		///</summary>
		///<param name="parameter">The Important param.</param>
		///<returns>
		///Bazinga
		///</returns>
		public string ThisIsAMethodWithOneArg(string parameter)
		{
			// The parameter is not read, so every argument gives the same result.
			return "bazinga";
		}
	}

	///<summary>
	///This is a generic class
	///</summary>
	///<typeparam name="T">Bzzzz...</typeparam>
	public class CodeDocumentation<T> : CodeDocumentation
	{
		/// <summary>
		/// Ctor Two
		/// </summary>
		/// <param name="meh"></param>
		/// <param name="blah"></param>
		public CodeDocumentation(T meh, string blah)
		{
		}
	}

	///<summary>
	///The base class of the technical design sample.
	///</summary>
	public abstract class TechDesignBaseClass
	{
		///<summary>
		///This is a property.
		///</summary>
		[XmlIgnore]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "This is just sample code")]
		public bool IsInSomeState { get; private set;}

		/// <summary>
		/// This is the abstract method.
		/// </summary>
		public abstract bool DoSomething(string parameter);

	}

}
#pragma warning restore 1591
