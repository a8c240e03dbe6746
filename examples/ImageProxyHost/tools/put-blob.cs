#:package Azure.Storage.Blobs@12.30.1
// Puts a file into a blob container (created when missing), e.g. url-mapping-config.json into
// "mappings" of Azurite: dotnet run put-blob.cs -- UseDevelopmentStorage=true mappings url-mapping-config.json
var container = new Azure.Storage.Blobs.BlobContainerClient(args[0], args[1]);
container.CreateIfNotExists();
container.GetBlobClient(System.IO.Path.GetFileName(args[2])).Upload(args[2], overwrite: true);
System.Console.WriteLine($"Put {args[2]} into {container.Uri}");
