using System;
using System.Web.Script.Serialization;
using FlexGridDemo.Controllers;
using FlexGridDemo.Models;
using Xunit;

public class HomeControllerTests
{
    public HomeControllerTests()
    {
        AppDomain.CurrentDomain.SetData("DataDirectory", AppDomain.CurrentDomain.BaseDirectory);
        using (var db = new GridDbContext())
        {
            db.Database.Delete();
            db.Database.Initialize(true);
        }
    }

    static string List(int rp, string qtype, string query, string sortname, string sortorder)
    {
        return new JavaScriptSerializer().Serialize(new HomeController().FlexigridList(1, rp, qtype, query, sortname, sortorder).Data);
    }

    [Fact]
    public void ListPagesTheSeededStudents()
    {
        string json = List(5, null, null, "ID", "asc");
        Assert.StartsWith("{\"page\":1,\"total\":11,\"rows\":[{\"id\":1,\"cell\":[\"1\",\"张一\",\"18\",\"山东济南\",\"21111111\",\"3456789\",\"帅哥\"]},{\"id\":2,", json);
        Assert.Contains("{\"id\":5,\"cell\":[\"5\",\"张五\",", json);
        Assert.DoesNotContain("\"id\":6,", json);
    }
}
