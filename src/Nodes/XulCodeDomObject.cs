/*
 * Models one control to be emitted into a generated build method. The control's type comes from a
 * creation expression, its name from a default or an assigned id, and it carries the properties
 * and events collected for it. AssingServerObject must run before AddInParsedSubObject when the
 * control should be a class field, since it sets the name and the global flag.
 * AddInParsedSubObject writes the declaration, parent registration, property assignments and event
 * wiring, and adds the handler methods to the class. Property and Event are read-only pairs held
 * in collections that allow lookup by name.
 */
using System;
using System.Xml.Serialization;
using System.CodeDom;
using System.Collections;
using System.Xml;
using RenbeVia.XULCompiler.CompilerClass.Common;

namespace RenbeVia.XULCompiler.CompilerClass.Nodes
{

	public class XulCodeDomObject {
		/// <summary>
		/// This default name is used for both the local and the field when no id is given.
		/// </summary>
		private string							objectname		= "xo" + Parser.BaseNumber;
		readonly public PropertyCollection		Properties		= new PropertyCollection();
		readonly public EventCollection			Events			= new EventCollection();
		private string							objecttype;
		private System.CodeDom.CodeObjectCreateExpression cocc;
		private System.CodeDom.CodePropertyReferenceExpression cpre;

		private bool							GlobalVar		= false;
		
		public XulCodeDomObject(System.CodeDom.CodeObjectCreateExpression CoCC) {
			cocc		= CoCC;
			objecttype	= cocc.CreateType.BaseType;
		}		

		/// <summary>
		/// With a property reference, the control is read from that expression rather than
		/// constructed, and AddInParsedSubObject neither adds it to _ctrl nor sets its ID.
		/// </summary>
		public XulCodeDomObject(System.CodeDom.CodeObjectCreateExpression CoCC, System.CodeDom.CodePropertyReferenceExpression CpRE) : this(CoCC) {
			cpre		= CpRE;
		}

		public string ObjectName {
			get {return this.objectname;}
		}

		public void AssingServerObject(System.Xml.XmlAttribute attrID, System.CodeDom.CodeTypeDeclaration codeclass) 
		{
			if (attrID == null)
				AssingServerObject(string.Empty, codeclass);
			else
				AssingServerObject(attrID.Value, codeclass);
		}

		/// <summary>
		/// A non-empty id renames the object and marks it global, so AddInParsedSubObject assigns
		/// this.id instead of declaring a local. The protected field is added to the class even for
		/// an empty id, under the default name.
		/// </summary>
		public void AssingServerObject(string id, System.CodeDom.CodeTypeDeclaration codeclass) 
		{
			if (id != string.Empty) {
				objectname = id;
				GlobalVar = true;
			}

			// aggiunge la dichiarazione alla classe
			System.CodeDom.CodeMemberField cmsc = new System.CodeDom.CodeMemberField(objecttype, objectname);
			cmsc.Attributes = System.CodeDom.MemberAttributes.Family;
			codeclass.Members.Add(cmsc);
		}

		/// <summary>
		/// Statements go into ctd in a fixed order: marker comment, local declaration or field
		/// assignment, registration with _ctrl and ID, properties, event wiring, then a closing
		/// comment.
		/// </summary>
		public void AddInParsedSubObject(
				System.CodeDom.CodeMemberMethod ctd,
				System.CodeDom.CodeTypeDeclaration codeclass
				) 
		{
			// An entry is appended on every call, and the string indexer returns the first ID
			// entry, so an ID added earlier wins over objectname in the assignment below.
			Properties.Add("ID", objectname);

			// comment
			ctd.Statements.Add(new System.CodeDom.CodeCommentStatement(objectname));

			// crea il contenitore se globale, altrimenti crea la variabile locale
			if (GlobalVar == false)
				if (cpre == null)
					ctd.Statements.Add(new System.CodeDom.CodeVariableDeclarationStatement(objecttype, objectname, this.cocc));
				else {
					ctd.Statements.Add(new System.CodeDom.CodeVariableDeclarationStatement(objecttype, objectname));
					ctd.Statements.Add(new System.CodeDom.CodeAssignStatement(
						new CodeVariableReferenceExpression(objectname), cpre));
				}
			else
				if (cpre == null)
					ctd.Statements.Add(new System.CodeDom.CodeAssignStatement(
						new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), objectname),
						this.cocc)
						);
				else
					ctd.Statements.Add(new System.CodeDom.CodeAssignStatement(
						new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), objectname), cpre)
						);

			// add the control
			if (cpre == null) {
				ctd.Statements.Add(new System.CodeDom.CodeMethodInvokeExpression(
					new System.CodeDom.CodeVariableReferenceExpression("_ctrl"),
					"AddParsedSubObject", new System.CodeDom.CodeVariableReferenceExpression(objectname)));

				// assign the objectname as id property
				ctd.Statements.Add(new System.CodeDom.CodeAssignStatement(
					new System.CodeDom.CodePropertyReferenceExpression(
						new System.CodeDom.CodeVariableReferenceExpression(objectname), "ID"),
						new System.CodeDom.CodePrimitiveExpression(Properties["ID"].Value)));
			}

			// assing properties
			foreach (Property p in Properties)
				if (p.Name == "ID") 
				{}
				else
					if (p.Value is  System.CodeDom.CodeVariableReferenceExpression)
						ctd.Statements.Add(new System.CodeDom.CodeAssignStatement(
							new System.CodeDom.CodePropertyReferenceExpression(
								new System.CodeDom.CodeVariableReferenceExpression(objectname), p.Name),
							(System.CodeDom.CodeVariableReferenceExpression)p.Value));
					else
						if (p.Value is System.CodeDom.CodeObjectCreateExpression)
							ctd.Statements.Add(new System.CodeDom.CodeAssignStatement(
								new System.CodeDom.CodePropertyReferenceExpression(
									new System.CodeDom.CodeVariableReferenceExpression(objectname), "ContainedControl"),
								(System.CodeDom.CodeObjectCreateExpression)p.Value));
						else
							ctd.Statements.Add(new System.CodeDom.CodeAssignStatement(
								new System.CodeDom.CodePropertyReferenceExpression(
									new System.CodeDom.CodeVariableReferenceExpression(objectname), p.Name),
								new System.CodeDom.CodePrimitiveExpression(p.Value)));

			// create events
			foreach(Event e in Events) {
				// aggiungere sempre il declegate !!
				System.CodeDom.CodeDelegateCreateExpression cde = new System.CodeDom.CodeDelegateCreateExpression(new System.CodeDom.CodeTypeReference(e.DelegateName), new System.CodeDom.CodeThisReferenceExpression(), e.Name + "_Handler");
				// An event with name OnClick, event Click and the default delegate emits xo5.Click
				// += new System.EventHandler(this.OnClick_Handler).
				ctd.Statements.Add(new System.CodeDom.CodeAttachEventStatement(new System.CodeDom.CodeVariableReferenceExpression(objectname), e.EventName, cde));

				// crea il metodo per l'evento se non esiste
				if (this.FindMember(codeclass.Members, e.Name) == null) {
					System.CodeDom.CodeMemberMethod cmsc = new System.CodeDom.CodeMemberMethod();
					cmsc.Name = e.Name;
					cmsc.Attributes = System.CodeDom.MemberAttributes.Family;

					// parametri standard
					cmsc.Parameters.Add(new System.CodeDom.CodeParameterDeclarationExpression(typeof(System.Object), "sender"));
					cmsc.Parameters.Add(new System.CodeDom.CodeParameterDeclarationExpression("System.EventArgs", "e"));

					codeclass.Members.Add(cmsc);
				}

				// crea il metodo Item_Handler per l'evento se non esiste
				if (this.FindMember(codeclass.Members, e.Name + "_Handler") == null) {
					// This private wrapper only forwards sender and e to the protected method of
					// the same base name, which is generated with an empty body.
					System.CodeDom.CodeMemberMethod cmsc = new System.CodeDom.CodeMemberMethod();
					cmsc.Name = e.Name + "_Handler";
					cmsc.Attributes = System.CodeDom.MemberAttributes.Private;
					// parametri standard
					cmsc.Parameters.Add(new System.CodeDom.CodeParameterDeclarationExpression(typeof(System.Object), "sender"));
					cmsc.Parameters.Add(new System.CodeDom.CodeParameterDeclarationExpression("System.EventArgs", "e"));

					cmsc.Statements.Add(new System.CodeDom.CodeMethodInvokeExpression(
						new CodeThisReferenceExpression(), e.Name, new CodeVariableReferenceExpression("sender"), new CodeVariableReferenceExpression("e")));
					codeclass.Members.Add(cmsc);
				}

			}

			// comment
			ctd.Statements.Add(new System.CodeDom.CodeCommentStatement("********"));
		}

		private System.CodeDom.CodeTypeMember FindMember(System.CodeDom.CodeTypeMemberCollection coll, string name) 
		{
			foreach (System.CodeDom.CodeTypeMember t in coll)
				if (t.Name == name)
					return t;

			return null;
		}



	}

	#region PropertyEvent
	/// <summary>
	/// Value may be a plain object or a CodeDom expression; its type decides how
	/// AddInParsedSubObject assigns it.
	/// </summary>
	public class Property {
		private string _Name;
		private object _Value;

		internal Property(string Name, object Value) {
			_Name		= Name;
			_Value		= Value;
		}

		public string Name {
			get { return _Name; }
		}

		public object Value {
			get { return _Value; }
		}
	}

	/// <summary>
	/// Name is the method the generated handler calls, EventName the event it is attached to, and
	/// DelegateName the delegate type, which defaults to System.EventHandler.
	/// </summary>
	public class Event {
		private string _Name, _EventName, _DelegateName;

		internal Event(string Name, string EventName) : this(Name, EventName, "System.EventHandler") {}

		internal Event(string Name, string EventName, string DelegateName) {
			_Name = Name;
			_EventName = EventName;
			_DelegateName = DelegateName;
		}

		public string Name {
			get { return _Name; }
		}

		public string EventName {
			get { return _EventName; }
		}

		public string DelegateName {
			get { return _DelegateName; }
		}
	}

	/// <summary>
	/// Duplicate names are allowed, and the string indexer returns the first match or null.
	/// </summary>
	public class PropertyCollection : CollectionBase {
		public void Add(string prop, object value) {
			List.Add(new Property(prop, value));
		}

		public void AddEnum(string prop, string value) {
			List.Add(new Property(prop, new System.CodeDom.CodeVariableReferenceExpression(value)));
		}

		public void AddInherits(string prop, string value) {
			List.Add(new Property(prop, new System.CodeDom.CodeObjectCreateExpression(value)));
		}

		public new Property this[int index] {
			get {return (Property)List[index];}
		}

		public Property this[string name] {
			get {
				foreach (Property p in List)
					if (p.Name == name)
						return p;

				return null;
			}
		}
	}

	public class EventCollection : CollectionBase {
		public void Add(string prop, string evento) {
			List.Add(new Event(prop, evento));
		}

		public void Add(string prop, string evento, string delegateName) {
			List.Add(new Event(prop, evento, delegateName));
		}

		public new Event this[int index] {
			get {return (Event)List[index];}
		}

		/// <summary>
		/// The lookup matches on Name, not EventName, and returns the first match or null.
		/// </summary>
		public Event this[string name] {
			get {
				foreach (Event e in List)
					if (e.Name == name)
						return e;

				return null;
			}
		}

	}

	#endregion

}
