/*
 * When the window loads, it finds the current project, stores it and its config (id 1) in
 * App.localStorage, points SQLite at the project's database, and then copies stored media into an
 * upload2 folder. copyToUpload2 reads every image, file and video record. Each record whose file
 * exists under the project folder and whose url starts with "/upload" is copied to the same
 * relative path under "/upload2". For file records it also copies the original file. Records are
 * not changed; only files are copied.
 */
using Bll;
using Common;
using Dal;
using Model;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace TQuestionDesigner
{
	/// <summary>
	/// LeaveUsedImage.xaml 的交互逻辑
	/// </summary>
	public partial class LeaveUsedImage : Window
	{
		private StorageImageBll storageImageBll = new StorageImageBll();
		private CfgBll cfgBll = new CfgBll();
		private StorageFileBll storageFileBll = new StorageFileBll();
		private MyprojectBll myprojectBll = new MyprojectBll();
		private StorageVideoBll storageVideoBll = new StorageVideoBll();

		public LeaveUsedImage()
		{
			this.InitializeComponent();
			this.Loaded += new RoutedEventHandler(this_loaded);
		}


		private void this_loaded(object sender, System.Windows.RoutedEventArgs e)
		{
			// The project is stored in App.localStorage before the null check, so a null is stored
			// too. The early return keeps copyToUpload2, which reads currentProject.name, from
			// running without a project.
			Myproject project = myprojectBll.getCurrent();
			App.localStorage.currentProject = project;
			if (project == null)
			{
				MessageBox.Show("没有项目");
				return;
			}
			String projectPath = FileUtil.getFullProjectPath(project.name);
			// This points the shared SQLite connection at this project's database. The Bll reads
			// below depend on it, so it must run before cfgBll.get and copyToUpload2.
			SQLiteHelper.connectionString = "data source=" + projectPath + "\\db\\showbox.db";
			App.localStorage.cfg = cfgBll.get(1);

			copyToUpload2();
		}

		private void copyToUpload2()
		{
			String projectName = App.localStorage.currentProject.name;
			String projectPath= FileUtil.getFullProjectPath(projectName);

			List<StorageImage> storageImageList = storageImageBll.findAll();
			List<StorageFile> storageFileList = storageFileBll.findAll();
			List<StorageVideo> storageVideoList = storageVideoBll.findAll();

			for (int i = 0; i < storageImageList.Count; i++)
			{
				string fullurl = projectPath + storageImageList[i].url;
				if (FileUtil.imageIsExists(fullurl))
				{
					// Substring(7) drops the seven characters of "/upload", so "/upload/img/a.png"
					// becomes "/upload2/img/a.png" under the project path.
					if (storageImageList[i].url.StartsWith("/upload"))
					{
						//替换路径
						string upload2Url = "/upload2" + storageImageList[i].url.Substring(7);
						string path = projectPath + upload2Url;
						System.Console.WriteLine(path);
						FileUtil.createDirectoryIfNotExits(path);
						FileUtil.copyTo(fullurl, path);
					}
				}
			}

			for (int i = 0; i < storageFileList.Count; i++)
			{
				string fullurl = projectPath + storageFileList[i].url;
				if (FileUtil.imageIsExists(fullurl))
				{
					if (storageFileList[i].url.StartsWith("/upload"))
					{
						//替换路径
						string upload2Url = "/upload2" + storageFileList[i].url.Substring(7);
						string path = projectPath + upload2Url;
						System.Console.WriteLine(path);
						FileUtil.createDirectoryIfNotExits(path);
						FileUtil.copyTo(fullurl, path);
					}
				}
				//原文件路径
				string origurl = storageFileList[i].url;
				// The original file is looked for beside the stored one: the directory part of url
				// plus origFilename.
				origurl=  FileUtil.getDirectory(origurl) + storageFileList[i].origFilename;
				System.Console.WriteLine("原文件" + origurl);
				if (FileUtil.imageIsExists(projectPath + origurl))
				{
					if (origurl.StartsWith("\\upload"))
					{
						//替换路径
						string upload2Url = "\\upload2" + origurl.Substring(7);
						string path = projectPath + upload2Url;
						System.Console.WriteLine(path);
						FileUtil.createDirectoryIfNotExits(path);
						FileUtil.copyTo(projectPath + origurl, path);
					}
				}
			}

			for (int i = 0; i < storageVideoList.Count; i++)
			{
				string fullurl = projectPath + storageVideoList[i].url;
				if (FileUtil.imageIsExists(fullurl))
				{
					if (storageVideoList[i].url.StartsWith("/upload"))
					{
						//替换路径
						string upload2Url = "/upload2" + storageVideoList[i].url.Substring(7);
						string path = projectPath + upload2Url;
						System.Console.WriteLine(path);
						FileUtil.createDirectoryIfNotExits(path);
						FileUtil.copyTo(fullurl, path);
					}
				}
			}
		}




	}
}
