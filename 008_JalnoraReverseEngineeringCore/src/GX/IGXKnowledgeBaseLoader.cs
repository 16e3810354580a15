/*
 * Contract for opening, consolidating into, inspecting and closing a knowledge base, with getters
 * and setters for object, table and attribute name lengths and the maximum numeric length.
 */
namespace Jalnora.ReverseEngineering.Core.GX
{
	public interface IGXKnowledgeBaseLoader
	{
		void OpenKB(string kbPath);

		void CloseKB();

		void Consolidate(string xpzPath);

		void Consolidate(string xpzPath, int attNameLen, int tblNameLen, int objNameLen);

		bool IsKBEmpty();

		bool IsTrialVersion();

		void SetKBObjectNameLength(int newLength);

		int GetKBObjectNameLength();

		void SetKBTableNameLength(int newLength);

		int GetKBTableNameLength();

		void SetKBAttributeNameLength(int newLength);

		int GetKBAttributeNameLength();

		void SetKBMaxNumericLength(int newMax);

		int GetKBMaxNumericLength();

		bool KBHasAsianCodepage();

		void LoadKBInformation();
	}
}
