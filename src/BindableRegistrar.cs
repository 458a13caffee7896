/*
 * Builds MAUI bindable property descriptors through a fluent chain. New<TOwner>() returns a
 * registrar, and its Create or Register method reads the property name from a lambda and returns a
 * builder. The builder collects a default value, a binding mode and callbacks, then one of four As
 * methods passes them all to the matching BindableProperty factory. Each With or When call
 * overwrites the earlier setting of its kind, so the last call wins.
 */
using System;
using System.Linq.Expressions;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Core.Internal {
	/// <summary>
	/// Non-generic entry point, so callers can write BindableRegistrar.New&lt;MyView&gt;() and pick
	/// the owner type once.
	/// </summary>
	public class BindableRegistrar {
		public static BindableRegistrar<TOwner> New<TOwner>() where TOwner : BindableObject {
			return new BindableRegistrar<TOwner>();
		}
	}
	public class BindableRegistrar<TOwner> where TOwner : BindableObject {
		internal BindableRegistrar() {

		}
		/// <summary>
		/// Does the same as the static Register below; both build a fresh builder whose owner type
		/// is TOwner.
		/// </summary>
		public BindableRegistrarCore<TOwner, TProperty> Create<TProperty>(Expression<Func<TOwner, TProperty>> property) {
			return new BindableRegistrarCore<TOwner, TProperty>(property);
		}
		public static BindableRegistrarCore<TOwner, TProperty> Register<TProperty>(Expression<Func<TOwner, TProperty>> property) {
			return new BindableRegistrarCore<TOwner, TProperty>(property);
		}
		/// <summary>
		/// T is independent of TOwner, but both callers above build it with T equal to TOwner, and
		/// T is passed as the declaring type in every As method.
		/// </summary>
		public class BindableRegistrarCore<T, TProperty> where T : BindableObject {
			private string propertyName;
			/// <summary>
			/// Stays default(TProperty) unless WithDefaultValue is called.
			/// </summary>
			private TProperty defaultValue;
			/// <summary>
			/// OneWay unless WithDefaultBinding replaces it.
			/// </summary>
			BindingMode bindingMode = BindingMode.OneWay;
			private BindableProperty.ValidateValueDelegate validateDelegate;
			private BindableProperty.BindingPropertyChangedDelegate changedDelegate;
			private BindableProperty.BindingPropertyChangingDelegate changingDelegate;
			private BindableProperty.CoerceValueDelegate coerceDelegate;

			internal BindableRegistrarCore(Expression<Func<T, TProperty>> property) {
				this.propertyName = GetPropertyOrMethodName(property);
			}
			/// <summary>
			/// For x =&gt; x.Text the name is "Text". A body of x =&gt; x.GetFoo() yields "Foo".
			/// Any other body shape throws, including the Convert node C# adds when the member's
			/// type differs from TProperty.
			/// </summary>
			static string GetPropertyOrMethodName(Expression<Func<T, TProperty>> property) {
				Expression body = property.Body;
				if(body is MemberExpression memberExpression) return memberExpression.Member.Name;
				if (body is MethodCallExpression methodExpression) {
					string methodName = methodExpression.Method.Name;
					if(!methodName.StartsWith("Get") && !methodName.StartsWith("Set"))
						throw new ArgumentException("property does not have getter or setter.");
					// Drops the three-letter prefix, so "GetItems" and "SetItems" both become
					// "Items".
					return methodName.Substring(3);
				}
				throw new ArgumentException("property is invalid.");
			}
			public BindableRegistrarCore<T, TProperty> WithDefaultValue(TProperty defaultValue) {
				this.defaultValue = defaultValue;
				return this;
			}
			public BindableRegistrarCore<T, TProperty> WithDefaultBinding(BindingMode bindingMode) {
				this.bindingMode = bindingMode;
				return this;
			}
			/// <summary>
			/// The value reaches validateAction as an uncast object, unlike the coerce and change
			/// callbacks, which cast it to TProperty.
			/// </summary>
			public BindableRegistrarCore<T, TProperty> WithValidate(Func<T, object, bool> validateAction) {
				validateDelegate = (b, v) => { return validateAction((T)b, v); };
				return this;
			}
			public BindableRegistrarCore<T, TProperty> WithCoerce(Func<T, TProperty, TProperty> coerceAction) {
				coerceDelegate = (b, v) => { return coerceAction((T)b, (TProperty)v); };
				return this;
			}
			/// <summary>
			/// All four WhenChanging overloads write the same field, so only the last one
			/// registered runs.
			/// </summary>
			public BindableRegistrarCore<T, TProperty> WhenChanging(Action<T> changingAction) {
				changingDelegate = (b, o, n) => { changingAction((T)b); };
				return this;
			}
			public BindableRegistrarCore<T, TProperty> WhenChanging(Action<T, TProperty, TProperty> changingAction) {
				changingDelegate = (b, o, n) => { changingAction((T)b, (TProperty)o, (TProperty)n); };
				return this;
			}
			/// <summary>
			/// TSender lets the callback take a type other than T. The cast happens each time the
			/// callback fires, not when it is registered.
			/// </summary>
			public BindableRegistrarCore<T, TProperty> WhenChanging<TSender>(Action<TSender> changedAction) where TSender : BindableObject {
				changingDelegate = (b, o, n) => { changedAction((TSender)b); };
				return this;
			}
			public BindableRegistrarCore<T, TProperty> WhenChanging<TSender>(Action<TSender, TProperty, TProperty> changedAction) where TSender : BindableObject {
				changingDelegate = (b, o, n) => { changedAction((TSender)b, (TProperty)o, (TProperty)n); };
				return this;
			}
			/// <summary>
			/// As with WhenChanging, every overload replaces changedDelegate rather than adding to
			/// it.
			/// </summary>
			public BindableRegistrarCore<T, TProperty> WhenChanged(Action<T> changedAction) {
				changedDelegate = (b, o, n) => { changedAction((T)b); };
				return this;
			}
			public BindableRegistrarCore<T, TProperty> WhenChanged(Action<T, TProperty, TProperty> changedAction) {
				changedDelegate = (b, o, n) => { changedAction((T)b, (TProperty)o, (TProperty)n); };
				return this;
			}
			public BindableRegistrarCore<T, TProperty> WhenChanged<TSender>(Action<TSender> changedAction) where TSender : BindableObject {
				changedDelegate = (b, o, n) => { changedAction((TSender)b); };
				return this;
			}
			public BindableRegistrarCore<T, TProperty> WhenChanged<TSender>(Action<TSender, TProperty, TProperty> changedAction) where TSender : BindableObject {
				changedDelegate = (b, o, n) => { changedAction((TSender)b, (TProperty)o, (TProperty)n); };
				return this;
			}
			/// <summary>
			/// Each call creates a new BindableProperty, so the result is normally kept in a static
			/// field.
			/// </summary>
			public BindableProperty AsProperty() {
				return BindableProperty.Create(propertyName, typeof(TProperty), typeof(T), defaultValue, bindingMode,
					validateDelegate, changedDelegate, changingDelegate, coerceDelegate);
				}
			/// <summary>
			/// Returns the key, whose BindableProperty is the public read-only descriptor. Setting
			/// a value goes through the key.
			/// </summary>
			public BindablePropertyKey AsReadOnlyProperty() {
				return BindableProperty.CreateReadOnly(propertyName, typeof(TProperty), typeof(T), defaultValue, bindingMode,
					validateDelegate, changedDelegate, changingDelegate, coerceDelegate);
			}
			/// <summary>
			/// Registers with T as the declaring type, so the property can be set on objects of
			/// other types.
			/// </summary>
			public BindableProperty AsAttachedProperty() {
				return BindableProperty.CreateAttached(propertyName, typeof(TProperty), typeof(T), defaultValue, bindingMode,
					validateDelegate, changedDelegate, changingDelegate, coerceDelegate);
			}
			public BindablePropertyKey AsAttachedReadOnlyProperty() {
				return BindableProperty.CreateAttachedReadOnly(propertyName, typeof(TProperty), typeof(T), defaultValue, bindingMode,
					validateDelegate, changedDelegate, changingDelegate, coerceDelegate);
			}
		}
	}
}
