CREATE TABLE signs (Id INTEGER PRIMARY KEY, name TEXT, email TEXT, password TEXT, password1 TEXT, address TEXT, city TEXT, gender TEXT, image TEXT);
CREATE TABLE Menus (Id INTEGER PRIMARY KEY, item TEXT, catagory TEXT, price TEXT);
CREATE TABLE Catagouries (Id INTEGER PRIMARY KEY, name TEXT, image TEXT, image1 TEXT, image2 TEXT, image3 TEXT);
CREATE TABLE Orders (Id INTEGER PRIMARY KEY, email TEXT, order1 TEXT, price TEXT);
CREATE TABLE TempOrders (Id INTEGER PRIMARY KEY, email TEXT, "order" TEXT, price INTEGER NOT NULL);
CREATE TABLE Contacts (Id INTEGER PRIMARY KEY, name TEXT, email TEXT, message TEXT);
CREATE TABLE Complaints (Id INTEGER PRIMARY KEY, name TEXT, email TEXT, complaint1 TEXT);
CREATE TABLE Memerships (Id INTEGER PRIMARY KEY, name TEXT);
CREATE TABLE subscribes (Id INTEGER PRIMARY KEY, subscribe1 TEXT, question TEXT, suggestion TEXT);
