// The entity base as this folder's copies of the meta-database entities name it (they derive from it and call its
// model set-up); no file declares it: joined to the client's entity base (Client/Model/EntityBase, set-up BuildModel).
global using _Root_WelreLioObject = WelreLio.Client.Model.EntityBase;
