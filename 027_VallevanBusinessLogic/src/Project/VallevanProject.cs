/*
 * A knowledge base that derives output-project settings from model properties. Property values are
 * read through a PropertyAccessor bound lazily to the target model, and that model is itself
 * loaded on first access. On first read, ResultProjects builds either one combined project, or a
 * data-set project plus an adapter project, depending on the MultipleProjects property. It then
 * fills each project with paths, template data, files and references.
 */
using System.IO;
using System.Collections.Generic;
using Jalnora.KnowledgeBase.Objects;
using Jalnora.KnowledgeBase;
using Jalnora.KnowledgeBase.Collections;
using Vallevan.BusinessLogic.Objects;
using Vallevan.BusinessLogic.enums;
using System.Collections;
using Vallevan.BusinessLogic.Properties;

namespace Vallevan.BusinessLogic.Project
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class VallevanProject : KnowledgeBase, IVallevanProject
	{		
		Vallevan.BusinessLogic.Properties.PropertyAccessor m_PropertyAccessor;
		private string m_Name;
		IList m_ResultProjects = new ArrayList();
		/// <summary>
		/// Id 2 is used until TargetModelId or TargetModel is set.
		/// </summary>
		int m_TargetModelId = 2;
		public VallevanProject(string name)
		{
			m_Name = name;
		}
		#region IVallevanProject Members
		public string Name
		{
			get { return m_Name; }
		}
		public bool IsMultipleProject
		{
			get { return PropertyAccessor.MultipleProjects; }
		}
		public override string Provider
		{
			get{return "Vallevan.Core.5";}
		}
		public PropertyAccessor PropertyAccessor
		{
			get
			{
				// Created once and bound to TargetModel as it is at that moment; a later change of
				// TargetModelId does not rebind it.
				if(m_PropertyAccessor == null)
				{
					m_PropertyAccessor = new PropertyAccessor(this.TargetModel);
				}	
				return m_PropertyAccessor;
			}
		}
		public int TargetModelId
		{
			get
			{
				return m_TargetModelId;
			}
			set
			{
				m_TargetModelId = value;
			}
		}
		public Jalnora.KnowledgeBase.Objects.GxModel TargetModel
		{
			get
			{
				// m_ModelIsLoaded is inherited; models load once, then the id selects one.
				if (!m_ModelIsLoaded)
				{
					LoadModels();
					m_ModelIsLoaded = true;
				}

				return this.GetModel(TargetModelId);
			}
			set
			{
				// Only the id is stored; the getter looks the model up again.
				m_TargetModelId = value.Id;
			}
		}
		public string DataSetProjectName
		{
			get
			{
				return PropertyAccessor.DataSetsProject; 
			}
		}
		public string DataAdapterProjectName
		{
			get
			{
				// A single project takes the OutputProject name, and split projects take the
				// DataAdaptersProject name.
				if(!IsMultipleProject)
				{ 
					return PropertyAccessor.OutputProject;
				}
				return PropertyAccessor.DataAdaptersProject; 
			}
		}
		#endregion		
		public TemplateProject TemplateProject
		{
			get
			{
				// Each read builds a new template instance, so a Platform set on one instance is
				// not seen by the next read.
				if (PropertyAccessor.ProjectLanguage == (int)ProjectOutputType.CSharp)
				{
					return new CSharpTemplateProject();
				}
				return new VBTemplateProject();
			}
		}
		private void LoadProjects()
		{		
			ProjectOutput p = new ProjectOutput();
			// E.g. MultipleProjects true gives [DataSets project, DataAdapters project], and false
			// gives one DataSetsAndAdapters project named by OutputProject.
			p.ContentType = (this.IsMultipleProject ? ContentType.DataAdapters : ContentType.DataSetsAndAdapters);
			p.Name = this.DataAdapterProjectName;
			if (this.IsMultipleProject)
			{
				ProjectOutput dsp = new ProjectOutput();
				dsp.Name = this.DataSetProjectName;
				dsp.ContentType = ContentType.DataSets;
				m_ResultProjects.Add(dsp);
			}			
			m_ResultProjects.Add(p);
			TemplateProject template = this.TemplateProject;
			// The Compact framework sets the device platform before paths are taken, so FullPath
			// and Extension use csdproj or vbdproj.
			if (PropertyAccessor.TargetFramework == (int)FrameworkType.Compact)
			{
				template.Platform = DBMSType.SQLServerCE;
			}
			foreach (ProjectOutput prj in m_ResultProjects)
			{
				prj.Path = this.TargetModel.FullPath;
				prj.TemplatePath = template.FullPath;
				prj.Extension = template.Extension;
				// AddFiles reads TemplateProject again and gets a fresh instance, but it uses only
				// FilesExtension, which does not depend on Platform.
				prj.AddFiles(this);
				prj.AddReferences(this.TargetModel.FullPath);
			}
		}
		public IList ResultProjects
		{
			get
			{
				// LoadProjects always adds at least one project, so loading runs once and later
				// reads reuse the list.
				if (m_ResultProjects.Count == 0)
					LoadProjects();
				return m_ResultProjects;
			}
		}
		#region Analysis
		public bool NeedAnalysis()
		{
			// True when DesignModel's TableModified value is greater than the target model's; both
			// come from the base class.
			return DesignModel.TableModified > this.TargetModel.TableModified;
		}
		#endregion
	}
}
