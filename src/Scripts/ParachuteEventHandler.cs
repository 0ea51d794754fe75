public delegate void ParachuteEventHandler();
