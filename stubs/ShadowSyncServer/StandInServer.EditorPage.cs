// Stand-in for the service's editor page: the CKEditor page that 003's CKEditorControl loads from
// the CKEditorEndpoint setting (.../emdateditor/inscribe/wpf). The page is Editor/wpf.html under
// the content root; CKEditor 4 is the npm package ckeditor4 that Editor/package.json names, served
// from Editor/node_modules where README's start command installs it. Without it the server still
// serves the service (the tests start it so).
using System.IO;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Logging;

namespace ShadowSyncServer
{
    public static partial class StandInServer
    {
        #region Editor page

        private static void MapEditorPage(WebApplication app)
        {
            string root = Path.Combine(app.Environment.ContentRootPath, "Editor");
            if (!File.Exists(Path.Combine(root, "node_modules", "ckeditor4", "ckeditor.js")))
            {
                app.Logger.LogWarning("No editor page: {Folder} has no node_modules/ckeditor4 (README: start of the stand-in)", root);
                return;
            }

            // The provider refuses paths that leave the folder.
            var files = new PhysicalFileProvider(root);
            var contentTypes = new FileExtensionContentTypeProvider();
            app.MapGet("/emdateditor/inscribe/wpf", context => SendEditorFileAsync(context, files, contentTypes, "wpf.html"));
            app.MapGet("/emdateditor/inscribe/ckeditor/{**path}", context => SendEditorFileAsync(context, files, contentTypes,
                "node_modules/ckeditor4/" + (string)context.Request.RouteValues["path"]));
        }

        private static Task SendEditorFileAsync(HttpContext context, IFileProvider files, IContentTypeProvider contentTypes, string path)
        {
            IFileInfo file = files.GetFileInfo(path);
            string contentType;
            if (!file.Exists || file.IsDirectory || !contentTypes.TryGetContentType(path, out contentType))
            {
                context.Response.StatusCode = StatusCodes.Status404NotFound;
                return Task.CompletedTask;
            }
            context.Response.ContentType = contentType;
            return context.Response.SendFileAsync(file);
        }

        #endregion
    }
}
