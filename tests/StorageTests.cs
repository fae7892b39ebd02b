using System.IO;
using System.Linq;
using Bll;
using Dal;
using Model;
using Xunit;

/// <summary>
/// Settings rows, serial-port configs and the media store with its folder trees.
/// </summary>
public class StorageTests : DbFixture
{
    [Fact]
    public void SettingsRowsAreReadAndUpdated()
    {
        var cfgBll = new CfgBll();
        Cfg cfg = cfgBll.get(1);
        cfg.isButtonAudioEnabled = true;
        cfg.cameraWH = "640x480";
        cfgBll.update(cfg);
        // screenWidth stays at the template's 1920; only the changed fields are saved.
        Assert.Equal((1920, true, "640x480"), (cfgBll.get(1).screenWidth, cfgBll.get(1).isButtonAudioEnabled, cfgBll.get(1).cameraWH));
        var cfg2Bll = new Cfg2Bll();
        Cfg2 cfg2 = cfg2Bll.get(1);
        cfg2.sd = 5;
        cfg2.validateCode = "v";
        cfg2Bll.update(cfg2);
        Assert.Equal((5, "v"), (cfg2Bll.get(1).sd, cfg2Bll.get(1).validateCode));
        var folderBll = new CfgSelectedFolderBll();
        CfgSelectedFolder folder = folderBll.get(1);
        folder.model3DFolderId = 2;
        folderBll.update(folder);
        // imageFolderId keeps its template value of 1.
        Assert.Equal((1, 2), (folderBll.get(1).imageFolderId, folderBll.get(1).model3DFolderId));
    }

    [Fact]
    public void SerialPortConfigs()
    {
        var bll = new CfgSerialPortBll();
        CfgSerialPort com1 = bll.insert(new CfgSerialPort { name = "COM1", baudRate = 9600, isEnabled = true });
        bll.insert(new CfgSerialPort { name = "COM2" });
        Assert.Equal(new[] { "COM1", "COM2" }, bll.findAll().Select(p => p.name));
        com1.baudRate = 115200;
        bll.update(com1);
        Assert.Equal((115200, true), (bll.get(com1.id).baudRate, bll.get(com1.id).isEnabled));
        Assert.Equal(1, bll.delete(com1.id));
        Assert.Null(bll.get(com1.id));
    }

    [Fact]
    public void Model3DFolderTree()
    {
        var folders = new StorageModel3DFolderBll();
        var models = new StorageModel3DBll();
        StorageModel3DFolder a = folders.insertChild(new StorageModel3DFolder { name = "a", parentId = 1 });
        StorageModel3DFolder b = folders.insertChild(new StorageModel3DFolder { name = "b", parentId = 1 });
        StorageModel3DFolder a1 = folders.insertChild(new StorageModel3DFolder { name = "a1", parentId = a.id });
        // insertChild numbers idx per parent from 1: a 1, b 2, and a1 1 under a.
        Assert.Equal(new[] { ("a", 1), ("b", 2) }, folders.getByParentId(1).Select(f => (f.name, f.idx)));
        // getLastFolder is the most recently inserted folder.
        Assert.Equal((a1.id, 1), (folders.getLastFolder().id, folders.get(a1.id).idx));
        b.name = "bb";
        folders.update(b);
        Assert.Equal("bb", folders.get(b.id).name);
        // Model 1 goes in a1, models 2 and 3 in b.
        foreach (int folderId in new[] { a1.id, b.id, b.id })
            SQLiteHelper.ExecuteNonQuery("insert into storageModel3D(url,folderId) values('/m.obj'," + folderId + ")", null);
        Assert.Equal(new[] { 2, 3 }, models.getByFolderId(b.id).Select(m => m.id));
        StorageModel3D moved = models.get(3);
        moved.folderId = a1.id;
        models.update(moved);
        // Model 3 was moved into a1, so removing a takes a1 with models 1 and 3 and leaves model 2
        // in b.
        folders.deleteCascade(a.id);
        Assert.Equal(new[] { "bb" }, folders.getByParentId(1).Select(f => f.name));
        Assert.Null(folders.get(a1.id));
        Assert.Equal((null, null, b.id), (models.get(1), models.get(3), models.get(2).folderId));
        Assert.Equal(1, models.delete(models.get(2)));
    }

    [Fact]
    public void UploadedImagesAndTheirFolders()
    {
        var bll = new StorageImageBll();
        string file = Path.Combine(Path.GetTempPath(), "tip.gif");
        File.WriteAllBytes(file, new byte[10]);
        // The arguments after the url are width, height and folder; the size and name come from
        // the file.
        StorageImage gif = bll.insert(file, "/upload/tip.gif", 20, 30, 1);
        bll.insert(file, "/upload/other.gif", 1, 1, 2);
        // The file is gone before the read, so everything about it was stored at insert.
        File.Delete(file);
        StorageImage read = bll.get(gif.id);
        Assert.Equal(("tip.gif", ".gif", 10, 20), (read.origFilename, read.ext, read.size, read.actualWidth));
        // With an empty filter only folder 1's image lists; "none" matches nothing, and page 2 is
        // empty.
        Assert.Equal(new[] { gif.id }, bll.getNextPage(1, 10, 1, "").Select(i => i.id));
        Assert.Empty(bll.getNextPage(1, 10, 1, "none"));
        Assert.Empty(bll.getNextPage(2, 10, 1, ""));
        Assert.Equal(2, bll.findAll().Count);
        Assert.Equal(1, bll.delete(gif));
        Assert.Null(bll.get(gif.id));
        var folders = new StorageImageFolderBll();
        // Inserted out of order; the list follows idx, after the template's root folder 1.
        SQLiteHelper.ExecuteNonQuery("insert into storageImageFolder(name,parentId,idx) values('b',1,2),('a',1,1)", null);
        Assert.Equal("根目录", folders.get(1).name);
        Assert.Equal(new[] { "a", "b" }, folders.getByParentId(1).Select(f => f.name));
    }

    [Fact]
    public void FilesAndVideosAreRead()
    {
        SQLiteHelper.ExecuteNonQuery("insert into storageFile(url) values('/upload/a.mp3');insert into storageVideo(url,storageImageId) values('/upload/v.mp4',3)", null);
        Assert.Equal("/upload/a.mp3", new StorageFileBll().get(1).url);
        Assert.Single(new StorageFileBll().findAll());
        Assert.Equal(3, new StorageVideoBll().get(1).storageImageId);
        Assert.Single(new StorageVideoBll().findAll());
    }

    [Fact]
    public void UploadedSoundIsListedAndDeleted()
    {
        var bll = new StorageFileBll();
        string file = Path.Combine(Path.GetTempPath(), "ding.wav");
        File.WriteAllBytes(file, new byte[8]);
        string project = Common.FileUtil.getFullProjectPath("upload-test");
        try
        {
            // The upload copies the file into the project under /upload/file/; the finally removes
            // that folder.
            StorageFile sound = bll.insert(file, Common.util.UploadUtil.upload(file, "upload-test", "file"), 1);
            StorageFile read = bll.findAll().Single();
            Assert.Equal(("ding.wav", ".wav", 8, 1), (read.origFilename, read.ext, read.size, read.folderId));
            Assert.StartsWith("/upload/file/", read.url);
            Assert.True(File.Exists(project + read.url));
            Assert.Equal(1, bll.delete(sound));
            Assert.Empty(bll.findAll());
        }
        finally
        {
            File.Delete(file);
            Directory.Delete(project, true);
        }
    }

    [Fact]
    public void UploadedModelIsListedInItsFolder()
    {
        StorageModel3DFolder folder = new StorageModel3DFolderBll().insertChild(new StorageModel3DFolder { name = "a", parentId = 1 });
        // This source path does not exist, so the insert reads nothing from it; only the file name
        // is kept.
        StorageModel3D model = new StorageModel3DBll().insert("C:\\models\\cube.obj", "/upload/model3D/x.obj", folder.id);
        Assert.Equal(new[] { (model.id, "cube.obj", "/upload/model3D/x.obj") }, new StorageModel3DBll().getByFolderId(folder.id).Select(m => (m.id, m.origFilename, m.url)));
    }
}
