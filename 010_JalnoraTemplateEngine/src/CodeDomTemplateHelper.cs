/*
 * Static shortcuts for building CodeDom trees while template code is generated. Each Insert,
 * InvokeMethod or AddImports call wraps its arguments in the matching CodeDom node and appends it
 * to a method body, a statement collection, a class or a namespace. Most helpers come in pairs,
 * one taking a CodeMemberMethod and one a bare CodeStatementCollection, so the same calls work for
 * a method body or a nested block such as a try or loop body. The remaining members return ready
 * nodes, such as loops, increments and expression arrays, or shared constant expressions for
 * callers to place themselves.
 */
using System;
using System.CodeDom;
using System.Collections;
using Jalnora.TemplateEngine;

namespace Jalnora.TemplateEngine
{

	public class CodeDomTemplateHelper
	{
		public static void AddImports(CodeNamespace nameSpace, string[] importList)
		{
			foreach(string import in importList)
				nameSpace.Imports.Add(new CodeNamespaceImport(import));
		}

		public static void InsertComment(CodeMemberMethod start, string comment)
		{
			CodeCommentStatement codeComment;
			codeComment = new CodeCommentStatement(comment);
			start.Statements.Add(codeComment);
		}

		public static void InsertComment(CodeStatementCollection statements, string comment)
		{
			CodeCommentStatement codeComment;
			codeComment = new CodeCommentStatement(comment);
			statements.Add(codeComment);
		}

		/// <summary>
		/// Appends the call as a bare expression statement, so any return value is discarded in the
		/// generated code.
		/// </summary>
		public static void InvokeMethod(CodeMemberMethod start, CodeExpression target, string method, params CodeExpression[] parameters)
		{
			CodeMethodInvokeExpression invokeMethod;
			invokeMethod = new CodeMethodInvokeExpression(target, method, parameters);
			start.Statements.Add(invokeMethod);
		}

		public static void InvokeMethod(CodeStatementCollection statements, CodeExpression target, string method, params CodeExpression[] parameters)
		{
			CodeMethodInvokeExpression invokeMethod;
			invokeMethod = new CodeMethodInvokeExpression(target, method, parameters);
			statements.Add(invokeMethod);
		}

		public static void InsertAssign(CodeMemberMethod start, CodeExpression left, CodeExpression right)
		{
			CodeAssignStatement assign;
			assign = new CodeAssignStatement(left, right);
			start.Statements.Add(assign);
		}
		public static void InsertAssign(CodeStatementCollection statements, CodeExpression left, CodeExpression right)
		{
			CodeAssignStatement assign;
			assign = new CodeAssignStatement(left, right);
			statements.Add(assign);
		}

		/// <summary>
		/// A null initExpresion leaves the field without an initializer; memberAttributes replaces
		/// the default attributes entirely, so access and scope flags must both be given.
		/// </summary>
		public static void InsertField(CodeTypeDeclaration class1, string typeName, string name, MemberAttributes memberAttributes, CodeExpression initExpresion)
		{
			CodeMemberField memberField;
			memberField = new CodeMemberField(typeName, name);
			memberField.Attributes = memberAttributes;
			memberField.InitExpression = initExpresion; 
			class1.Members.Add(memberField);
		}

		public static void InsertVariableDeclaration(CodeMemberMethod start, string type, string name, CodeExpression init)
		{
			CodeVariableDeclarationStatement declarationStament;
			declarationStament = new CodeVariableDeclarationStatement(type, name, init);
			start.Statements.Add(declarationStament);
		}

		public static void InsertVariableDeclaration(CodeStatementCollection statements, string type, string name, CodeExpression init)
		{
			CodeVariableDeclarationStatement declarationStament;
			declarationStament = new CodeVariableDeclarationStatement(type, name, init);
			statements.Add(declarationStament);
		}

		/// <summary>
		/// Wraps the first collection in try and the second in a single catch (Exception ex) with
		/// an empty finally, then appends the whole statement to csc. Exception is referenced by
		/// its simple name, so the generated unit needs the System namespace imported, for example
		/// through AddImports.
		/// </summary>
		public static void InsertTryCatchExpresion(CodeStatementCollection csc, CodeStatementCollection statements, CodeStatementCollection statements2)
		{
			CodeStatement[] innerTC = CodeStamentCollectionToArray(statements);
			CodeStatement[] innerCC = CodeStamentCollectionToArray(statements2);

			CodeCatchClause catchClause = new CodeCatchClause("ex", new CodeTypeReference("Exception"), innerCC);

			CodeTryCatchFinallyStatement tryCatch = new CodeTryCatchFinallyStatement(innerTC,
				new CodeCatchClause[]{catchClause}, new CodeStatement[]{});

			csc.Add(tryCatch);
		}

		/// <summary>
		/// Builds the same try/catch as the overload above, but appends it to the method's own
		/// statements.
		/// </summary>
		public static void InsertTryCatchExpresion(CodeMemberMethod start, CodeStatementCollection statements, CodeStatementCollection statements2)
		{
			CodeStatement [] innerTC = CodeStamentCollectionToArray(statements);

			CodeStatement [] innerCC = CodeStamentCollectionToArray(statements2);

			CodeCatchClause catchClause = new CodeCatchClause("ex", new CodeTypeReference("Exception"), innerCC);

			CodeTryCatchFinallyStatement tryCatch = new CodeTryCatchFinallyStatement(innerTC,
				new CodeCatchClause[]{catchClause}, new CodeStatement[]{});

			start.Statements.Add(tryCatch);
		}

		/// <summary>
		/// Turns names into variable references; for example, {"a", "b"} becomes the expressions a
		/// and b, ready to pass as arguments to InvokeMethod.
		/// </summary>
		public static CodeExpression[] ParametersNamesToCodeExpression(string[] parameterName)
		{
			CodeExpression[] args;
			args = new CodeExpression[parameterName.Length];
			for (int i = 0; i < parameterName.Length; i++)
			{
				args[i] = new CodeVariableReferenceExpression(parameterName[i].ToString());
			}
			return args;
		}

		/// <summary>
		/// Each item becomes a literal, so a string item is emitted quoted and a number as a
		/// numeric literal; items must be types that CodePrimitiveExpression accepts.
		/// </summary>
		public static CodeExpression[] PrimitiveNamesToCodeExpression(ArrayList items)
		{
			CodeExpression[] args;
			args = new CodeExpression[items.Count];
			for (int i = 0; i < items.Count; i++)
			{
				args[i] = new CodePrimitiveExpression(items[i]);
			}
			return args;
		}

		/// <summary>
		/// Copies the statements in order into an array, because the try/catch constructors used
		/// above take arrays rather than collections.
		/// </summary>
		public static CodeStatement[] CodeStamentCollectionToArray(CodeStatementCollection statements)
		{
			CodeStatement[] args;
			args = new CodeStatement[statements.Count];
			int loop_count=0;
			foreach(CodeStatement cs in statements)
			{
				args[loop_count]=cs;
				loop_count++;
			}
			return args;
		}

		/// <summary>
		/// Produces the assignment variable = variable + value rather than a ++ operator; for "i"
		/// and 1 it yields i = i + 1.
		/// </summary>
		public static CodeAssignStatement PostIncrement(string variable, int value)
		{
			return new CodeAssignStatement(
				new CodeVariableReferenceExpression(variable),
				new CodeBinaryOperatorExpression(
				new CodeVariableReferenceExpression(variable),
				CodeBinaryOperatorType.Add,
				new CodePrimitiveExpression(value)));
		}

		/// <summary>
		/// These are single shared nodes, so the same object may appear in many places of a
		/// generated tree.
		/// </summary>
		public static CodeThisReferenceExpression thisexp = new CodeThisReferenceExpression();

		public static CodePrimitiveExpression nullexp = new CodePrimitiveExpression(null);

		public static CodePrimitiveExpression trueexp = new CodePrimitiveExpression(true);

		public static CodePrimitiveExpression falseexp = new CodePrimitiveExpression(false);

		/// <summary>
		/// nothingexp is one shared zero-length array, whereas EmptyExpressionList returns a new
		/// array on each read.
		/// </summary>
		public static CodeExpression [] nothingexp = new CodeExpression[0];

		public static CodeExpression [] EmptyExpressionList
		{
			get
			{
				return new CodeExpression[0];
			}
		}

		/// <summary>
		/// Declares and constructs in one statement, T name = new T(), so the generated type needs
		/// a parameterless constructor.
		/// </summary>
		public static CodeVariableDeclarationStatement DeclareVariable(string type, string name)
		{
			return new CodeVariableDeclarationStatement(type, name,
				new CodeObjectCreateExpression(type, new CodeExpression[0]));
		}

		/// <summary>
		/// Builds for (int index = 0; index &lt; end; index = index + 1) with an empty body;
		/// callers add the loop statements to the returned object's Statements.
		/// </summary>
		public static CodeIterationStatement SimpleFor(string index, CodeExpression end)
		{
			CodeIterationStatement iter = new CodeIterationStatement();
			iter.InitStatement = new CodeVariableDeclarationStatement(typeof(int), index,
				new CodePrimitiveExpression(0));
			iter.TestExpression = new CodeBinaryOperatorExpression(
				new CodeVariableReferenceExpression(index),CodeBinaryOperatorType.LessThan, end);

			iter.IncrementStatement = PostIncrement(index, 1);
			return iter;
		}

	}
}
