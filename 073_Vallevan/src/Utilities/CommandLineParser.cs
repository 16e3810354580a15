/*
 * Fills a subclass's public fields from command-line arguments and builds a usage line from the
 * same fields. Fields() finds the marked fields by reflection. Parse sets each named field to its
 * text and then checks that every non-optional field was given. GetUsage lists those fields with
 * their descriptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace Vallevan.Utilities
{
	/// <summary>
	/// Base of a program's command line: each public field marked [ValueUsage] is an argument
	/// written /name:value (or -name:value). A field not given keeps its value; a required one not
	/// given, or an argument that names no field, throws UsageException.
	/// </summary>
	public class CommandLineParser
	{
		[AttributeUsage(AttributeTargets.Field)]
		public class ValueUsage : Attribute
		{
			private string m_Description;
			/// <summary>
			/// This stays false unless it is set in the attribute, so a marked field is required by
			/// default.
			/// </summary>
			private bool m_Optional;

			public ValueUsage(string description)
			{
				m_Description = description;
			}

			public string Description
			{
				get { return m_Description; }
			}

			public bool Optional
			{
				get { return m_Optional; }
				set { m_Optional = value; }
			}
		}

		public class UsageException : System.Exception
		{
			public UsageException(string message)
				: base(message)
			{
			}
		}

		/// <summary>
		/// The arguments of the running program.
		/// </summary>
		public void Parse()
		{
			string[] args = Environment.GetCommandLineArgs();
			// Drops the first element, which is the program itself: for example, {"app.exe",
			// "/in:a"} becomes {"/in:a"}.
			string[] programArgs = new string[Math.Max(0, args.Length - 1)];
			Array.Copy(args, 1, programArgs, 0, programArgs.Length);
			Parse(programArgs, false);
		}

		public void Parse(string[] args)
		{
			Parse(args, false);
		}

		public void Parse(string[] args, bool caseSensitive)
		{
			List<FieldInfo> given = new List<FieldInfo>();
			foreach (string arg in args)
			{
				if (arg.Length < 2 || (arg[0] != '/' && arg[0] != '-'))
					throw new UsageException("Unexpected argument: " + arg);
				int colon = arg.IndexOf(':');
				// The first colon splits the name from the value, so a value may contain colons:
				// "/out:c:\x" gives the name out and the value c:\x, and "/quiet" gives quiet with
				// an empty value.
				string name = colon < 0 ? arg.Substring(1) : arg.Substring(1, colon - 1);
				string value = colon < 0 ? "" : arg.Substring(colon + 1);
				FieldInfo field = FindField(name, caseSensitive);
				if (field == null)
					throw new UsageException("Unknown argument: " + name);
				// The value is always a string, so SetValue throws if the field can't hold one;
				// when an argument is repeated, the last value stays.
				field.SetValue(this, value);
				given.Add(field);
			}
			foreach (FieldInfo field in Fields())
			{
				// This check runs only after every argument has been read, so the order of
				// arguments on the command line doesn't matter.
				if (!Usage(field).Optional && !given.Contains(field))
					throw new UsageException("Missing argument: " + field.Name);
			}
		}

		public string GetUsage()
		{
			StringBuilder usage = new StringBuilder("Usage: " + Path.GetFileName(Assembly.GetEntryAssembly() == null ? "" : Assembly.GetEntryAssembly().Location));
			foreach (FieldInfo field in Fields())
			{
				string argument = "/" + field.Name + ":<" + Usage(field).Description + ">";
				usage.Append(' ').Append(Usage(field).Optional ? "[" + argument + "]" : argument);
			}
			return usage.ToString();
		}

		public string GetUsage(string message)
		{
			return message + Environment.NewLine + GetUsage();
		}

		private FieldInfo FindField(string name, bool caseSensitive)
		{
			foreach (FieldInfo field in Fields())
			{
				// The last argument is ignoreCase, the inverse of caseSensitive; the first field
				// in reflection order that matches wins.
				if (string.Compare(field.Name, name, !caseSensitive) == 0)
					return field;
			}
			return null;
		}

		private List<FieldInfo> Fields()
		{
			List<FieldInfo> fields = new List<FieldInfo>();
			foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (Usage(field) != null)
					fields.Add(field);
			}
			return fields;
		}

		private static ValueUsage Usage(FieldInfo field)
		{
			return (ValueUsage)Attribute.GetCustomAttribute(field, typeof(ValueUsage));
		}
	}
}
