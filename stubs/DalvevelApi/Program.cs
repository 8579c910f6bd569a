// Stand-in for the Management backend API: see DalvevelServer.
DalvevelApi.DalvevelServer.Create(args).Run();
